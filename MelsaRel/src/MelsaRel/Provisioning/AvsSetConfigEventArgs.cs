using System;

namespace MelsaRel.Provisioning
{
	public class AvsSetConfigEventArgs : EventArgs
	{
		/// <summary>
		/// Not set by the constructor, so it holds Success (0) until assigned.
		/// </summary>
		public AvsConfigStatus Status { get; set; }

		public AvsSetConfigEventArgs ()
		{
		}
	}
}
