/*
 * Event data made up only of public settable properties with no logic of its own; whoever raises
 * the event fills in the gateway's domain, proxy, SIP identity, credentials and addresses for the
 * handler to read.
 */
using System;
using static Comm.Model.Gateway;

namespace ByMeLib.Connections
{
    public class RegisterVideoGatewayEventArgs : EventArgs
    {
        public string Domain { get; set; }
        public string Proxy { get; set; }
        public string SipDeviceName { get; set; }
        public string SerialNumber { get; set; }
        public bool IsCloudConnection { get; set; }
        public string Sipid { get; set; }
        public string Password { get; set; }
        public bool ShouldUnregister { get; set; }
        /// <summary>
        /// GatewayTypes comes from the statically imported Comm.Model.Gateway.
        /// </summary>
        public GatewayTypes GatewayType { get; set; }
        public string SipAddressMagicApt { get; set; }
        public string SipAddressPicg { get; set; }
        public string SipDoorLockMsgBody { get; set; }
    }
}
