using System;

namespace MelsaRel.Provisioning
{
	public class FailureEventArgs : EventArgs
	{
		/// <summary>
		/// Not set by the constructor, so it stays null until assigned.
		/// </summary>
		public Exception Exception { get; set; }

		public FailureEventArgs ()
		{
		}
	}
}
