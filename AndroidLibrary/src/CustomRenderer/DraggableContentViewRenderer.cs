/*
 * Backs a DraggableContentView with a plain native Android view and turns its touch, click,
 * long-click and drag events into calls on the Forms element. A long click stores the element's Id
 * in a static field shared by all instances and, for draggable elements, starts a system drag
 * whose plain-text clip joins Id, IdReal and category with "@@". Views that are named
 * "CurtainDropZone" or are draggable listen for drag events. On Drop they split the clip text back
 * into id, kind and optional category and pass these to RaiseDropped. List elements get no native
 * handlers.
 */
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using static ByMeLib.Constants;
using Comm.Common;
using Comm.Log;
using Java.Lang;
using System;
using Widgets.DragAndDropElements;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(DraggableContentView), typeof(AndroidLibrary.CustomRenderer.DraggableContentViewRenderer))]

namespace AndroidLibrary.CustomRenderer
{
	public class DraggableContentViewRenderer : ViewRenderer<DraggableContentView, Android.Views.View>
	{
		// Trick for I haven't a MIME clip
		private const string SEPARATOR = "@@";

		private readonly Android.Views.View _control;

		/// <summary>
		/// Written by OnLongClick and compared in OnDrag, so that among draggable views only the
		/// one whose element started the drag raises its own start and end events.
		/// </summary>
		private static string _draggedElementId;

		public DraggableContentViewRenderer(Context context) : base(context)
		{
			_control = new Android.Views.View(context);
		}

		public DraggableContentViewRenderer(IntPtr handle, JniHandleOwnership transfer)
		{

		}

		protected override void OnElementChanged(ElementChangedEventArgs<DraggableContentView> e)
		{
			try
			{
				base.OnElementChanged(e);

				// Handlers are removed before new ones are added, so the single _control created
				// in the constructor never holds duplicate subscriptions.
				if (e.OldElement != null)
				{
					_control.LongClick -= OnLongClick;
					_control.Click -= OnClick;
					_control.Touch -= OnTouch;

					if (Element.Name == "CurtainDropZone" || Element.IsDraggable)
						_control.Drag -= OnDrag;
				}

				// List elements stay inert here: no click, touch, long-click or drag handlers are
				// attached.
				if (e.NewElement != null && !Element.IsListElement)
				{

					_control.LongClickable = true;
					_control.LongClick += OnLongClick;
					_control.Click += OnClick;
					_control.Touch += OnTouch;


					if (Element.Name == "CurtainDropZone" || Element.IsDraggable)
						_control.Drag += OnDrag;
				}

				// The native view is created once, in the constructor, and installed only on the
				// first element change.
				if (Control == null)
				{
					SetNativeControl(_control);
				}
			}
			catch (System.Exception ex)
			{
				// Exceptions are logged and swallowed, so a failure leaves the view without some
				// or all of its handlers.
				Utils.TraceException(ex);
			}
		}

		void OnTouch(object sender, TouchEventArgs e)
		{
			switch (e.Event.Action)
			{
				case MotionEventActions.Down:
					Element.TouchDown();
					break;
				case MotionEventActions.Cancel:
					Element.Cancel();
					break;
			}

			// Leaving the event unhandled lets the view's normal touch processing run, which is
			// what raises Click and LongClick.
			e.Handled = false;
		}

		void OnClick(object sender, EventArgs e)
		{
			Element.Clicked();
		}

		void OnDrag(object sender, DragEventArgs e)
		{
			switch (e?.Event?.Action)
			{
				case DragAction.Started:
					// Returning handled on Started is what makes Android deliver the later drag
					// events of this drag to this view.
					e.Handled = true;
					if (Element.IsDraggable)
					{
						// Draggable views react only if they are the dragged element and are
						// enabled. Non-draggable drop zones always start their drop-zone state.
						if (_draggedElementId == Element?.Id && Element?.IsEnabled == true)
						{
							Element?.StartDragEvent(true);
						}
					}
					else
					{
						Element?.StartDragEvent(false);
					}
					break;
				case DragAction.Entered:
					Element?.RaiseEnterElementInDropZone();
					break;
				case DragAction.Exited: // Elemento esce dal dropzone
					Element.RaiseExitElementInDropZone();
					break;
				case DragAction.Drop:
					e.Handled = true;

					if (e.Event?.ClipData != null)
					{
						// Example: clip text "12@@34@@2" gives elementId "12", kind "34" and
						// category (ItemsCategory)2. With a null category the text ends in "@@",
						// so the third part is empty, TryParse fails and the category stays null.
						var clipDataSplited = e.Event.ClipData.GetItemAt(0).Text.Split(SEPARATOR);
						var elementId = clipDataSplited[0];
						var elementKind = clipDataSplited.Length > 1 ? clipDataSplited[1] : "";
						ItemsCategory? itemsCategory = null;
						if (clipDataSplited.Length > 2 && int.TryParse(clipDataSplited[2], out int category))
						{
							itemsCategory = (ItemsCategory)category;
						}
						Element?.RaiseDropped(elementId, elementKind, itemsCategory);
					}
					else
					{
						// A drop without clip data only ends the drag state.
						Element?.EndDragEvent();
					}
					break;
				case DragAction.Ended:
					// Ended reaches every view that returned handled on Started, so the same Id
					// and enabled filtering as in Started applies here.
					e.Handled = true;
					if (Element.IsDraggable)
					{
						if (_draggedElementId == Element?.Id)
						{
							if (Element?.IsEnabled == true)
							{
								Element?.EndDragEvent();
							}
						}
					}
					else
					{
						Element?.EndDragEvent();
					}
					break;

			}
		}

		/// <summary>
		/// Called when [long click].
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="Android.Views.View.LongClickEventArgs"/> instance containing the event data.</param>
		void OnLongClick(object sender, LongClickEventArgs e)
		{
			_draggedElementId = Element.Id;
			// A null ItemsCategory interpolates as an empty string, which the Drop case reads back
			// as no category.
			ClipData clipData = ClipData.NewPlainText("Id", $"{Element.Id}{SEPARATOR}{Element.IdReal}{SEPARATOR}{(int?)Element.ItemsCategory}");

			if (Element.IsDraggable)
			{
				// Passes this renderer as the drag's local state; DraggableGridViewRenderer casts
				// it back to reach the dragged element.
				StartDrag(clipData, new DragShadowBuilder(this), this, 0);
			}
		}

		protected override void OnDetachedFromWindow()
		{
			if (Element == null)
				return;

			base.OnDetachedFromWindow();
		}
	}
}
