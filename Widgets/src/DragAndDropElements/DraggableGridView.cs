/*
 * A grid that relays drops, single and double clicks and page-scroll requests as events. Its
 * methods only build the event arguments and invoke the handlers, which is a no-op when nobody
 * subscribes.
 */
using System;
using static ByMeLib.Constants;
using Xamarin.Forms;

namespace Widgets.DragAndDropElements
{
	public class DraggableGridView : Grid
	{
		#region Fields

		public bool DisableDropZone = false;

		#endregion

		#region Events

		public event EventHandler<EventArgs> StartDrag;
		public event EventHandler<EventArgsDragAndDropGrid> Dropped;
		public event EventHandler<EventArgs> EndDrag;
		public event EventHandler<EventArgs> OnSingleClick;
		public event EventHandler<EventArgs> OnDoubleClick;
		public event EventHandler<Direction> ScrolledPage;

		#endregion Events

		#region Methods

		/// <summary>
		/// Unlike DraggableContentView.RaiseDropped, this takes the coordinates from the caller
		/// rather than from stored state.
		/// </summary>
		public void RaiseDropped(string id, string idReal, ItemsCategory? itemsCategory, float xPos, float yPos)
		{
			var e = new EventArgsDragAndDropGrid(id, idReal, itemsCategory, xPos, yPos);
			Dropped?.Invoke(this, e);
		}

		public void Clicked()
		{
			OnSingleClick?.Invoke(this, EventArgs.Empty);
		}

		public void DoubleClicked()
		{
			OnDoubleClick?.Invoke(this, EventArgs.Empty);
		}

		public void ScrollPage(Direction direction)
		{
			ScrolledPage?.Invoke(this, direction);
		}

		#endregion

		public enum Direction
		{
			LEFT,
			RIGHT,
		}
	}

	/// <summary>
	/// Adds the drop or drag position to the base id and category data. Both values start at 0, and
	/// the constructor always overwrites them.
	/// </summary>
	public class EventArgsDragAndDropGrid : EventArgsDragAndDrop
	{
		public float XPos { get; set; } = 0;
		public float YPos { get; set; } = 0;

		public EventArgsDragAndDropGrid(string id, string idReal, ItemsCategory? itemsCategory, float xPos, float yPos) : base(id, idReal, itemsCategory)
		{
			XPos = xPos;
			YPos = yPos;
		}
	}
}
