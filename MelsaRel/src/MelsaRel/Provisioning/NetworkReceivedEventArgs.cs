using System;
using System.Collections.Generic;

namespace MelsaRel.Provisioning
{
	public class NetworkReceivedEventArgs : EventArgs
	{
		/// <summary>
		/// The networks the device reported from ScanNetworks; null until assigned.
		/// </summary>
		public List<WiFiNetwork> Networks { get; set; }

		public NetworkReceivedEventArgs ()
		{
		}
	}
}
