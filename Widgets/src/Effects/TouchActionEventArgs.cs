/*
 * Describes one touch: an id, an action type, a location and whether contact is held, all fixed by
 * the constructor.
 */
using System;
using Xamarin.Forms;

namespace Widgets.Effects
{
	public class TouchActionEventArgs : EventArgs
	{
		public TouchActionEventArgs(long id, TouchActionType type, Point location, bool isInContact)
		{
			Id = id;
			Type = type;
			Location = location;
			IsInContact = isInContact;
		}

		public long Id { get; }
		public TouchActionType Type { get; }
		public Point Location { get; }
		public bool IsInContact { get; }
	}
}
