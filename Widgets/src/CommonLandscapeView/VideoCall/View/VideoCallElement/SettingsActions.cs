/*
 * Reads the uid of the first call item from the realm database, requests its status, and listens
 * for status responses from the IP connector broker. Contrast and brightness values found in those
 * responses are passed to the two public handlers on the main thread. When a slider changes, the
 * matching contrast or brightness command is looked up for the same item and sent to its gateway
 * with the slider value. A static field records which instance currently holds the broker
 * subscription.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ByMeLib.Connections;
using ByMeLib.Database;
using ByMeLib.DataModel;
using Comm.IPConnector;
using Comm.IPConnector.Response;
using Comm.IPConnector.ResponseResult;
using Comm.Log;
using Widgets.SimpleSlider;
using Xamarin.Essentials;

namespace Widgets.CommonLandscapeView.VideoCall.View.VideoCallElement
{
    public class SettingsActions
    {
        /// <summary>
        /// Uid of the first call returned by Queries.GetCalls, or null when there is none; it is
        /// set once here and reused by every slider change.
        /// </summary>
        private readonly string _callItem;

        private static SettingsActions _subscribed;

        #region Public Event Handlers

        public EventHandler<string> SetStatusContrast { get; set; }
        public EventHandler<string> SetStatusBrightness { get; set; }

        #endregion

        public SettingsActions()
        {
            using (var realm = ByMeRealmProvider.GetRealm())
            {
                _callItem = Queries.GetCalls(realm).FirstOrDefault()?.Uid;

                // A status request is sent for the call item; the broker's OnGetStatus event
                // delivers its reply to the handler attached below.
                ByMeLib.DataModel.SystemFunctionData callItemData = Queries.GetSystemFunctionDataByUid(realm, _callItem);
                ConnectionSetupService.Instance.GetStatus(callItemData);

                // Only the most recently created instance stays subscribed; the handler of the
                // previous instance is removed here so it is no longer referenced by the broker.
                if (_subscribed != null)
                    IPConnectorBroker.Instance.OnGetStatus -= _subscribed.OnGetStatus;
                _subscribed = this;
                IPConnectorBroker.Instance.OnGetStatus += OnGetStatus;
            }
        }

        /// <summary>
        /// Replies that are not OnResponseArgs holding a GetStatusResponse give a null result and
        /// are ignored; otherwise each element of every state is posted to the main thread on its
        /// own.
        /// </summary>
        private void OnGetStatus(object sender, EventArgs e)
        {
            //Response Parsing
            List<GetStatusResult> result = (e as OnResponseArgs)?.Response is GetStatusResponse status ? status.Result : null;

            if (result != null)
                foreach (var state in result)
                    foreach (var element in state.Elements)
                        MainThread.BeginInvokeOnMainThread(() =>
                        {
                            // Only these two state types are forwarded, each with its raw string
                            // value; all other element types are dropped.
                            switch (element.Sfetype)
                            {
                                case "SFE_State_Contrast":
                                    SetStatusContrast.Invoke(this, element.Value);
                                    break;
                                case "SFE_State_Brightness":
                                    SetStatusBrightness.Invoke(this, element.Value);
                                    break;
                            }
                        });
        }

        /// <summary>
        /// This Method should send a Command to the actuator following the user's changes.
        /// </summary>
        public void ContrastChanged(object sender, SliderEventArgs e)
        {
            using (var realm = ByMeRealmProvider.GetRealm())
            {
                // The item's data is read again from a new realm on every change, so the command
                // and gateway match what is stored at that moment.
                SystemFunctionData callItemData = Queries.GetSystemFunctionDataByUid(realm, _callItem);
                SendIntensityCommand(e,
                    callItemData?.Commands?.FirstOrDefault(c => c.Sfetype == "SFE_Cmd_Contrast"),
                    callItemData?.UuidGateway);
            }
        }


        /// <summary>
        /// This Method should send a Command to the actuator following the user's changes.
        /// </summary>
        public void BrightnessChanged(object sender, SliderEventArgs e)
        {
            using (var realm = ByMeRealmProvider.GetRealm())
            {
                SystemFunctionData callItemData = Queries.GetSystemFunctionDataByUid(realm, _callItem);
                SendIntensityCommand(e,
                    callItemData?.Commands?.FirstOrDefault(c => c.Sfetype == "SFE_Cmd_Brightness"),
                    callItemData?.UuidGateway);
            }
        }

        /// <summary>
        /// Sends nothing and only logs when no matching command was found, including when the item
        /// data itself is missing.
        /// </summary>
        private static void SendIntensityCommand(SliderEventArgs eventArgs,
            ActionCommand command, string gatewayUuid)
        {
            if (command != null)
            {
                var addressString = gatewayUuid;
                // The slider value is truncated to an int and raised to at least 1: 0.7 becomes 0
                // and then 1, while 42.9 becomes 42.
                var intensityString = Math.Max((int)eventArgs.Value, 1).ToString();

                LogBroker.Instance.TraceDebug("Set brightness value - " + intensityString);

                ConnectionSetupService.Instance.SendCommand(intensityString, command, addressString);
                return;
            }

            LogBroker.Instance.TraceDebug("No command found for this Item");
        }
    }
}
