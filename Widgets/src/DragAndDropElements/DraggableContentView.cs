/*
 * Defines a content view that holds drag-and-drop settings (id, category, the draggable and
 * drop-zone flags) and exposes events that other code fires through its public methods. It detects
 * no touches itself and only stores state and turns calls into events. RaiseDragging keeps the
 * latest position, and RaiseDropped attaches that position to the drop event. With no subscribers,
 * each raise method does nothing.
 */
using System;
using ByMeLib;
using static ByMeLib.Constants;
using Xamarin.Forms;

namespace Widgets.DragAndDropElements
{
	/// <summary>
	/// Carries the flag passed to StartDragEvent. Handlers may also change it, since it has a
	/// public setter.
	/// </summary>
	public class StartDragEventArgs : EventArgs
	{
		public bool ShouldHide { get; set; }

		public StartDragEventArgs(bool shouldHide)
		{
			ShouldHide = shouldHide;
		}
	}

	public class DraggableContentView : ByMeContentView
	{
		#region Fields

		/// <summary>
		/// Last position passed to RaiseDragging. It stays at 0,0 if no dragging was reported
		/// before a drop.
		/// </summary>
		private float _xPos = 0;
		private float _yPos = 0;

		#endregion Fields

		#region Events

		public event EventHandler<StartDragEventArgs> StartDrag;
		public event EventHandler<EventArgs> EndDrag;
		public event EventHandler<EventArgs> OnClick;
		public event EventHandler<EventArgs> TouchedDown;
		public event EventHandler<EventArgs> Canceled;

		public event EventHandler<EventArgs> EnterElementInDropZone;
		public event EventHandler<EventArgs> ExitElementInDropZone;
		public event EventHandler<EventArgs> EnterElementInScroolZone;
		/// <summary>
		/// Declared with the base args type but raised only with EventArgsDragAndDropGrid, so
		/// handlers can cast to read XPos and YPos.
		/// </summary>
		public event EventHandler<EventArgsDragAndDrop> Dropped;
		public event EventHandler<EventArgsDragAndDropGrid> AmbientDragging;

		#endregion Events

		#region Properties

		public bool IsListElement { get; set; }
		/// <summary>
		/// Changed only through SetUpDragAndDrop, RemoveDragAndDrop and SetDraggability.
		/// </summary>
		public bool IsDraggable { get; private set; }
		public bool IsDropZone { get; set; }
		public bool IsScroolZone { get; set; }

		public string IdReal { get; set; }

		public string Id { get; private set; }

		public string Name { get; }

		public ItemsCategory? ItemsCategory { get; private set; }

		public bool EnableClickAndDragAndDrop { get; set; }

		#endregion Properties

		#region Constructor

		/// <summary>
		/// Construction without parameters uses a fixed default Name.
		/// </summary>
		public DraggableContentView() : this("XamlOne")
		{
		}

		public DraggableContentView(string name) : base()
		{
			Name = name;
		}

		#endregion Constructor

		#region Methods

		/// <summary>
		/// Leaves IsListElement, IsScroolZone and EnableClickAndDragAndDrop untouched. Both flags
		/// default to true, so a plain call makes the view both draggable and a drop zone.
		/// </summary>
		public void SetUpDragAndDrop(string id, string idReal, ItemsCategory? itemsCategory = null, bool isDropZone = true, bool isDraggable = true)
		{
			IsDraggable = isDraggable;
			IsDropZone = isDropZone;
			Id = id;
			ItemsCategory = itemsCategory;
			IdReal = idReal;
		}

		public void RemoveDragAndDrop()
		{
			IsDraggable = false;
		}

		public void StartDragEvent(bool shouldHide)
		{
			StartDrag?.Invoke(this, new StartDragEventArgs(shouldHide));
		}

		//Evento scatenato quando finisce il trascinamento
		public void RaiseDropped(string id, string idReal, ItemsCategory? itemsCategory)
		{
			// The coordinates come from the last RaiseDragging call, not from the arguments.
			var e = new EventArgsDragAndDropGrid(id, idReal, itemsCategory, _xPos, _yPos);
			Dropped?.Invoke(this, e);
		}

		//Evento scatenato durante il trascinamento
		public void RaiseDragging(string id, string idReal, ItemsCategory? itemsCategory, float xPos, float yPos)
		{
			// Stored before the event is raised, so a later RaiseDropped reports this position.
			_xPos = xPos;
			_yPos = yPos;
			var e = new EventArgsDragAndDropGrid(id, idReal, itemsCategory, xPos, yPos);
			AmbientDragging?.Invoke(this, e);
		}

		//Evento scatenato quando l'elemento entra nella DropZone
		public void RaiseEnterElementInDropZone()
		{
			EnterElementInDropZone?.Invoke(this, EventArgs.Empty);
		}

		//Evento scatenato quando l'elemento esce dalla DropZone
		public void RaiseExitElementInDropZone()
		{
			ExitElementInDropZone?.Invoke(this, EventArgs.Empty);
		}

		public void RaiseEnterElementInScroolZone()
		{
			EnterElementInScroolZone?.Invoke(this, EventArgs.Empty);
		}

		//Evento scatenato quando finisce il trascinamento
		public void EndDragEvent()
		{
			EndDrag?.Invoke(this, EventArgs.Empty);
		}

		public void Clicked()
		{
			OnClick?.Invoke(this, EventArgs.Empty);
		}

		public void TouchDown()
		{
			TouchedDown?.Invoke(this, EventArgs.Empty);
		}

		public void Cancel()
		{
			Canceled?.Invoke(this, EventArgs.Empty);
		}

		public void SetDraggability(bool isDraggable)
		{
			IsDraggable = isDraggable;
		}

		#endregion Methods
	}
}
