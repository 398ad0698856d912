/*
 * Event data wrapping a received text message, fixed at construction.
 */
using System;

namespace Comm.Websocket
{
	public class WssIncomingMessageEventArgs : EventArgs
	{
		public string Message { get; }

		public WssIncomingMessageEventArgs(string message)
		{
			Message = message;
		}
	}
}
