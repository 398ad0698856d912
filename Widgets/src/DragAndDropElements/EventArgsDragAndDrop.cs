/*
 * Event arguments that name a dragged item by its id, real id and optional category, which the
 * drag-and-drop views create when they raise drop and dragging events.
 */
using System;
using static ByMeLib.Constants;

namespace Widgets.DragAndDropElements
{
	public class EventArgsDragAndDrop : EventArgs
	{
		#region Constructor

		/// <summary>
		/// Empty ids and no category.
		/// </summary>
		public EventArgsDragAndDrop() : this("", "", null)
		{
		}

		public EventArgsDragAndDrop(string id, string idReal, ItemsCategory? itemsCategory)
		{
			Id = id;
			IdReal = idReal;
			ItemsCategory = itemsCategory;
		}

		#endregion Constructor

		#region Properties

		/// <summary>
		/// The setters are public, so one handler can change the values that later handlers of the
		/// same event see.
		/// </summary>
		public string Id { get; set; }
		public string IdReal { get; set; }
		public ItemsCategory? ItemsCategory { get; set; }

		#endregion Properties
	}
}
