/*
 * Carries the bytes handed to a successful SendData callback.
 */
using System;

namespace MelsaRel.Provisioning
{
	public class SuccessEventArgs : EventArgs
	{
		public byte[] ReturnData { get; set; }

		public SuccessEventArgs ()
		{
		}
	}
}
