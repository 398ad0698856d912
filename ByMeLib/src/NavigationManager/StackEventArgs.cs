/*
 * Event data carrying a list of navigation tokens, assigned after construction.
 */
using System;
using System.Collections.Generic;

namespace ByMeLib.NavigationManager {
	public class StackEventArgs : EventArgs {
		public List<NavigationToken> Stack { get; set; }
		public StackEventArgs() { }
	}
}
