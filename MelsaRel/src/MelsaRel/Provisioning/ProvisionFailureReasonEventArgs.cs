using System;

namespace MelsaRel.Provisioning
{
	public class ProvisionFailureReasonEventArgs:EventArgs
	{
		/// <summary>
		/// Not set by the constructor, so it holds AuthFailed (0) until assigned.
		/// </summary>
		public ProvisionFailureReason Reason { get; set; }

		/// <summary>
		/// Initializes a new instance of the <see cref="MelsaRel.Provisioning.ProvisionFailureReasonEventArgs"/> class.
		/// </summary>
		public ProvisionFailureReasonEventArgs ()
		{
		}
	}

	public enum ProvisionFailureReason
	{
		AuthFailed,
		DeviceDisconnected,
		NetworkNotFound,
		Unknown
	}
}
