/*
 * Sends one batched command list to the first connected Domo gateway, which drives every stored
 * shutter to its closed state. Each shutter can add up to three commands: slat to 100%, position,
 * and a without-position move. Curtains invert the direction of the position and move commands.
 * The Realm opened at the start is disposed after either branch, and the add and remove events are
 * never raised.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ByMeLib;
using ByMeLib.Connections;
using Comm.Log;
using Comm.IPConnector.RequestArgs;
using Widgets;
using ByMeLib.DataModel;
using ByMeLib.Database;
using Comm.Model;
using Realms;
using ByMeLib.ExtensionsAndUtils;

namespace Widgets.Common.CommonBehaviour
{
    public class ShuttersCloseAllBehavior : IBehavior
    {
        private IDisposable _timerDisposable;

        public bool CanDoAction(EventArgsItemClicked args)
        {
            return ((IPlantObject)args.ClickedItem.Model).Category == Constants.ItemsCategory.CloseAllShutters;
        }

        public void DoAction(EventArgsItemClicked args)
        {
            // The Realm is held for the whole loop, since the shutters and their Commands are read
            // from it.
            Realm localRealm = ByMeRealmProvider.GetRealm();

            var shutters = localRealm.GetShutters();

            var request = new List<ActionArgs>();
            // Only the first connected gateway whose Model parses as Domo is used. If no such
            // gateway exists, nothing is sent.
            var gw = ConnectionSetupService.Instance.ConnectedGateways.FirstOrDefault(g => Gateway.ParseGatewayType(g.Model) == Gateway.GatewayTypes.Domo);
            if (gw != null)
            {
                foreach (var shutter in shutters)
                {
                    // Curtains close in the opposite direction from shutters, so each later
                    // command checks this flag.
                    var isCurtain = "SS_Curtain_Position".Equals(shutter.Sstype) || "SS_Curtain_WithoutPosition".Equals(shutter.Sstype);
                    var shutterSlat = shutter.Commands.FirstOrDefault(c => "SFE_Cmd_Slat".Equals(c.Sfetype));
                    if(shutterSlat != null)
                    {
                        var shutterSlatCommand = shutterSlat.Command().Invoke("100%");
                        request.Add(shutterSlatCommand);
                    }
                    var shutterShut = shutter.Commands.FirstOrDefault(c => "SFE_Cmd_Shutter".Equals(c.Sfetype));
                    if (shutterShut != null)
                    {
                        // Example: a curtain gets "0%" and a roller shutter gets "100%" from the
                        // same command type.
                        var shutterShutCommand = isCurtain ? shutterShut.Command().Invoke("0%") : shutterShut.Command().Invoke("100%");
                        request.Add(shutterShutCommand);
                    }

                    var shutterShutWP = shutter.Commands.FirstOrDefault(c => "SFE_Cmd_ShutterWithoutPosition".Equals(c.Sfetype));
                    if (shutterShutWP != null)
                    {
                        // A curtain closes with "Up" and a shutter with "Down".
                        var shutterShutWPCommand = isCurtain ? shutterShutWP.Command().Invoke("Up") : shutterShutWP.Command().Invoke("Down");
                        request.Add(shutterShutWPCommand);
                    }
                }
                // All commands go in one call. With no shutters, the list is empty and is still
                // sent.
                gw.SendCommand(request);
            }
            else
                LogBroker.Instance.TraceDebug("I can't close all Shutters. Domotic gateway not connected");

            // Disposal runs on both branches, after the gateway call returns.
            localRealm.TryDispose();
        }

        public event EventHandler RemoveElementEvent;

        public event EventHandler AddElementEvent;
    }
}
