/*
 * Declares the contract for discovering, connecting to and provisioning ESP devices over scan,
 * connect and send operations. Results come back through the paired success and failure events
 * instead of return values. The enum below mirrors the AVS status codes and adds an Unknown value.
 */
using System;
using System.Collections.Generic;

namespace MelsaRel.Provisioning
{
	public interface IEspProvisionManager
	{
		event EventHandler OnScanCompleted;
		event EventHandler OnScanStartFailed;
		event EventHandler<PeripheralFoundEventArgs> OnPeripheralFound;
		event EventHandler<FailureEventArgs> OnFailure;


		event EventHandler OnDeviceConnectedSuccess;
		event EventHandler<EventArgs> OnDeviceConnectedFailure;
		event EventHandler OnDeviceDisconnected;

		event EventHandler<AvsDeviceDetailEventArgs> OnAvsDeviceDetailSuccess;
		event EventHandler<FailureEventArgs> OnAvsDeviceDetailFailed;

		event EventHandler<AvsSetConfigEventArgs> OnAvsSetConfigSuccess;
		event EventHandler<FailureEventArgs> OnAvsSetConfigFailed;

		event EventHandler<FailureEventArgs> OnNetworkScanFailed;
		event EventHandler<NetworkReceivedEventArgs> OnNetworkReceived;

		event EventHandler<FailureEventArgs> OnProvisioningFailed;
		/// <summary>
		/// Unlike OnProvisioningFailed, this event carries a ProvisionFailureReason such as
		/// AuthFailed or NetworkNotFound.
		/// </summary>
		event EventHandler<ProvisionFailureReasonEventArgs> OnProvisioningFailedFromDevice;
		event EventHandler OnDeviceProvisioningSuccess;

		event EventHandler OnWifiConfigSent;
		event EventHandler OnWifiConfigApplied;

		void SearchDevices (string prefix);
		void StopScan ();
		void ConnectDevice (string uuid, string pop);

		void DisconnectDevice ();

		List<string> GetDeviceCapabilities ();

		void SetProofOfPossession (string pop);

		/// <summary>
		/// This is the only member that takes callbacks instead of raising events. On success, the
		/// callback's SuccessEventArgs carries any bytes in ReturnData.
		/// </summary>
		void SendData (byte[] data, Action<SuccessEventArgs> sendDataSuccess, Action<FailureEventArgs> sendDataFailed);

		void ScanNetworks ();

		void Provision (string ssid, string passphrase);

		void GetAvsDeviceDetails ();

		void SetAvsConfig (string clientId, string authCode, string redirectUri);

		string GetCurrentNetworkSSID ();
	}

	public enum AvsConfigStatus
	{
		Success,
		InvalidParam,
		InvalidState,
		SignedIn,
		SignedOut,
		/// <summary>
		/// At -1, Unknown falls outside the 0 to 4 range shared with Avs.AVSConfigStatus.
		/// </summary>
		Unknown = -1

	}
}
