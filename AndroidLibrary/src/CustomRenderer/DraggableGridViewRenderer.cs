/*
 * Backs a DraggableGridView with a plain native view that tells single clicks from double clicks
 * and, unless DisableDropZone is set, acts as a drop zone for items dragged from
 * DraggableContentViewRenderer. Clicks are counted and resolved in a callback posted 250 ms later.
 * During a drag, the local state is the dragging content-view renderer, whose element is told when
 * the drag starts and ends. Pointer positions near the screen edges page the grid left or right. A
 * drop decodes the "@@"-separated clip text and forwards it together with the drop coordinates.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using AndroidLibrary.Helpers;
using static ByMeLib.Constants;
using Comm.Common;
using Comm.Log;
using Widgets.DragAndDropElements;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using static Widgets.DragAndDropElements.DraggableGridView;

[assembly: ExportRenderer(typeof(DraggableGridView), typeof(AndroidLibrary.CustomRenderer.DraggableGridViewRenderer))]

namespace AndroidLibrary.CustomRenderer
{
	public class DraggableGridViewRenderer : ViewRenderer<DraggableGridView, Android.Views.View>
	{
		// Trick for I haven't a MIME clip
		private const string SEPARATOR = "@@";

		private readonly Android.Views.View _control;
		/// <summary>
		/// Counts clicks until the delayed callback reads it and resets it to zero.
		/// </summary>
		private int clicks;
		private bool isBusy;
		private double _oldValueLocationX;

		public DraggableGridViewRenderer(Context context) : base(context)
		{
			_control = new Android.Views.View(context);
		}

		public DraggableGridViewRenderer(IntPtr handle, JniHandleOwnership transfer)
		{

		}

		protected override void OnElementChanged(ElementChangedEventArgs<DraggableGridView> e)
		{
			try
			{
				base.OnElementChanged(e);

				if (e.OldElement != null)
				{
					_control.Drag -= OnDrag;
					_control.Click -= OnClick;
				}

				if (e.NewElement != null)
				{
					// The drag handler is attached only when the element is created, so
					// DisableDropZone is read only at that moment.
					if (!e.NewElement.DisableDropZone)
					{
						_control.Drag += OnDrag;
					}
					_control.Click += OnClick;
				}

				if (Control == null)
				{
					SetNativeControl(_control);
				}
			}
			catch (Exception ex)
			{
				Utils.TraceException(ex);
			}
		}

		void OnClick(object sender, EventArgs e)
		{
			// Each click adds one to the count and posts its own callback. Example: two clicks
			// within 250 ms leave the count at 2 when the first callback runs, which raises
			// DoubleClicked and resets the count to 0; the second callback then sees 0 and does
			// nothing. A single click raises Clicked.
			if (!isBusy)
			{
				isBusy = true;
				clicks++;
				new Handler(Looper.MainLooper).PostDelayed(() =>
				{
					if (clicks >= 2)
					{
						Element?.DoubleClicked();
					}
					if (clicks == 1)
					{
						Element?.Clicked();
					}
					clicks = 0;
				}, 250);
			}
			isBusy = false;
		}

		void OnDrag(object sender, DragEventArgs e)
		{
			// The local state is the renderer passed to StartDrag in
			// DraggableContentViewRenderer.OnLongClick; a drag carrying any other local state
			// object makes this cast throw.
			var draggedRenderer = (DraggableContentViewRenderer)e?.Event.LocalState;
			switch (e?.Event?.Action)
			{
				case DragAction.Started:
					LogBroker.Instance.TraceDebug("Started start");
					e.Handled = true;
					draggedRenderer?.Element.StartDragEvent(false);
					// Sets the reference position to the screen's middle, so the first Location
					// event is compared against the center.
					_oldValueLocationX = (double)UIMeasure.DeviceWidth / 2;
					break;
				case DragAction.Entered:
					break;
				case DragAction.Location:
					var screenPoint = RecyclerViewDragScrollHelper.GetPointRelativeTo(_control, new Android.Graphics.Point(Convert.ToInt32(e.Event?.GetX()), Convert.ToInt32(e.Event?.GetY())));

					// Example: with DeviceWidth 400, the left edge band is x < 20 and the right
					// edge band is x > 380.
					var thresholdLeft = (double)UIMeasure.DeviceWidth * 0.05;
					var thresholdRight = (double)UIMeasure.DeviceWidth - thresholdLeft;

					// Multiplies by UIMeasure.ScaleValue so the position is in the same units as
					// DeviceWidth.
					var x = (double)screenPoint.X * UIMeasure.ScaleValue;

					// A page scrolls only while the pointer is inside an edge band and still
					// moving toward that edge. Example: x 15 after 30 scrolls left; x 18 after 15
					// does not.
					if (x < thresholdLeft && x < _oldValueLocationX)
					{
						Element?.ScrollPage(Direction.LEFT);
					}
					else if (x > thresholdRight && x > _oldValueLocationX)
					{
						Element?.ScrollPage(Direction.RIGHT);
					}
					_oldValueLocationX = x;
					break;
				case DragAction.Exited: // Sull'elemento Item trascinato
					break;
				case DragAction.Drop:
					LogBroker.Instance.TraceDebug($"Drop start");
					e.Handled = true;

					if (e.Event?.ClipData != null)
					{
						var clipDataSplited = e.Event.ClipData.GetItemAt(0).Text.Split(SEPARATOR);
						var elementId = clipDataSplited[0];
						var elementKind = clipDataSplited.Length > 1 ? clipDataSplited[1] : "";
						ItemsCategory? itemsCategory = null;
						if (clipDataSplited.Length > 2 && int.TryParse(clipDataSplited[2], out int category))
						{
							itemsCategory = (ItemsCategory)category;
						}
						var dropX = e.Event.GetX();
						var dropY = e.Event.GetY();
						// The drop position is the raw GetX/GetY of this view's drag event; the
						// clip text is decoded the same way as in DraggableContentViewRenderer.
						Element?.RaiseDropped(elementId, elementKind, itemsCategory, dropX, dropY);
					}
					break;
				case DragAction.Ended: // Includes the elements that accepted a drag AND the one that did not
					LogBroker.Instance.TraceDebug($"Ended start");
					e.Handled = true;
					// Ends the dragged element's drag through the renderer carried in the local
					// state; a null local state is skipped.
					draggedRenderer?.Element?.EndDragEvent();
					break;
			}
		}


	}
}
