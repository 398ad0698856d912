using System.Collections.Generic;
using System.Linq;
using ByMeLib.DataModel;
using ByMeLib.Models;
using Comm.Connectivity;
using Comm.IPConnector;
using Comm.IPConnector.ResponseResult;
using Comm.Log;
using Comm.Model;
using Comm.Websocket;
using Realms;
using Xamarin.Essentials;

namespace ByMeLib.Connections
{
    [System.Flags]
    public enum VgipHandlerRegistrations
    {
        None = 0,
        LoginOut = 1,
    }

    /// <summary>
    /// SIP registration of a gateway's video door-entry account, from the stored server data or
    /// the cloud gateway: hands the account to IpcClient.RegisterVideoGateway.
    /// </summary>
    public static class SipRegistrationExtensions
    {
        public static ServerData GetGatewayFromServerData(this Gateway gateway, Realm realm, string duid) =>
            realm.All<ServerData>().FirstOrDefault(s => s.ServerUuid == duid);

        /// <summary>Notes the network type the gateway's connection now runs on.</summary>
        public static void SwitchConnectionType(this Gateway gateway, string duid) => SaveConnectionType(duid);

        public static void SwitchConnectionType(this GwxConnectionModel gateway, string duid) => SaveConnectionType(duid);

        public static bool Register(this ServerData server, GwxConnectionModel ledgw = null, WebSocketConnection connection = null,
                                    bool cacheRead = true, bool writeServerData = true, bool callExtRequestsForMultipleSP = true,
                                    IEnumerable<VgipRegistrationHooks> vgipRegistrationHooks = null, SipDataArgs sipDataArgs = null) =>
            RegisterSip(server.ServerUuid, sipDataArgs ?? ledgw?.SipData, connection);

        public static bool Register(this GwxConnectionModel gateway, GwxConnectionModel ledgw = null, WebSocketConnection connection = null) =>
            RegisterSip(gateway.DeviceUUID, (ledgw ?? gateway).SipData, connection);

        /// <summary>
        /// LoginOut: when the connection goes down the SIP account it registered counts as logged
        /// out, so the stored registration values (sipPassword, sipProxy) are dropped.
        /// </summary>
        public static void SubscribeVgipHandlers(this WebSocketConnection connection, VgipHandlerRegistrations registrations)
        {
            if (registrations.HasFlag(VgipHandlerRegistrations.LoginOut))
            {
                connection.ConnectionDestroyed += (sender, args) =>
                {
                    Preferences.Remove("sipPassword");
                    Preferences.Remove("sipProxy");
                };
            }
        }

        private static void SaveConnectionType(string duid)
        {
            var type = ConnectivityMonitor.Instance.ActiveConnectionType.ToString();
            LogBroker.Instance.TraceDebug($"Connection type of {duid}: {type}");
            Preferences.Set($"connectionType_{duid}", type);
        }

        /// <summary>False when there is no SIP account or nobody registers video gateways.</summary>
        private static bool RegisterSip(string duid, SipDataArgs sip, WebSocketConnection connection)
        {
            if (sip?.Sipid == null || IpcClient.RegisterVideoGateway == null)
            {
                return false;
            }

            var cloud = connection?.IsCloudConnection == true;
            IpcClient.RegisterVideoGateway(new RegisterVideoGatewayEventArgs
            {
                Sipid = sip.Sipid,
                Domain = cloud ? sip.Cdomain : sip.Domain,
                Proxy = cloud ? sip.Cproxy : sip.Proxy,
                SerialNumber = Info.DeviceSerial,
                IsCloudConnection = cloud,
                SipDeviceName = sip.Devicename,
                Password = sip.Pwd,
                GatewayType = connection?.GatewayType ?? Gateway.GatewayTypes.Undefined,
            });
            LogBroker.Instance.TraceDebug($"SIP registration sent for {duid}, cloud: {cloud}");
            return true;
        }
    }
}
