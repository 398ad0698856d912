using System;

namespace MelsaRel.Provisioning
{
	public class PeripheralFoundEventArgs : EventArgs
	{
		/// <summary>
		/// The advertised name, which SearchDevices matches against its prefix.
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// What ConnectDevice takes to reach this peripheral.
		/// </summary>
		public string Uuid { get; set; }

		public PeripheralFoundEventArgs ()
		{
		}
	}
}
