/*
 * Event data pairing an items category with a navigation manager event value; the constructor sets
 * both, and either can be reassigned later.
 */
using System;

namespace ByMeLib.NavigationManager {
	public class NavigationManagerEventArgs : EventArgs {
		public Constants.ItemsCategory Category { get; set; }
		public NavigationManagerEvents Event { get; set; }

		public NavigationManagerEventArgs(Constants.ItemsCategory itemsCategory, NavigationManagerEvents ev) {
			Category = itemsCategory;
			Event = ev;
		}
	}
}
