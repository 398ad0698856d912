/*
 * Switches on every clima in the database when the all-on command tile is clicked, mirroring the
 * all-off flow with on values. Each eligible unit gets either a plain "On" on its OnOff command or
 * an HVAC modality command, and the tile stays Active for one second before it is reset to
 * NotActive. The Realm opened at the start is used for the stored-modality lookup and is disposed
 * after that reset.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using ByMeLib.Connections;
using static ByMeLib.Constants;
using ByMeLib.Database;
using ByMeLib.DataModel;
using ByMeLib.ExtensionsAndUtils;
using Widgets.CommonLandscapeView.Clima;
using Widgets.IconWidget.ViewModels;

namespace Widgets.Common.CommonBehaviour
{
    public class ClimaAllOnBehavior: IBehavior
    {
        #region Public Events
        public event EventHandler RemoveElementEvent;
        public event EventHandler AddElementEvent;
        #endregion

        #region Public Methods
        public bool CanDoAction(EventArgsItemClicked args)
        {
            return ((IPlantObject)args.ClickedItem.Model).Category == ItemsCategory.ClimaAllOn;
        }

        public async void DoAction(EventArgsItemClicked args)
        {
            var item = args.ClickedItem;
            // The NotActive check ignores repeat clicks until ResetButton has run, so the climas
            // are not switched on twice.
            if (item.Model is CommandItemModel && item.ActiveStatus == ItemsState.NotActive)
            {
                Realms.Realm realm = ByMeRealmProvider.GetRealm(false);
                    foreach (var clima in Queries.GetClimas(realm))
                    {
                        var isVrv = clima.Sstype == "SS_Clima_Mitsubishi" ||
                                    clima.Sstype == "SS_Clima_MitsubishiNoFan" ||
                                    clima.Sstype == "SS_Clima_LG" ||
                                    clima.Sstype == "SS_Clima_Daikin" ||
                                    clima.Sstype == "SS_Clima_DaikinVRV";

                        // Climas without an OutStatus state default to eligible; a present state
                        // with Enable false excludes the unit.
                        var isOut = clima.States.FirstOrDefault(c => "SFE_State_OutStatus".Equals(c.Sfetype))?.Enable ?? true;

                        if (isOut)
                        {
                            // Units with the listed Sstypes only get "On" on SFE_Cmd_OnOff and
                            // never a modality.
                            if (isVrv)
                            {
                                var cmd = clima.Commands.FirstOrDefault(c => "SFE_Cmd_OnOff".Equals(c.Sfetype));
                                if (cmd != null)
                                {
                                    ConnectionSetupService.Instance.SendCommand("On", cmd, clima.GatewayUid);
                                }
                            }
                            else
                            {
                                SendHvacModalityCommand(clima, realm);
                            }
                        }
                    } 

                item.ActiveStatus = ItemsState.Active;
                // Realm disposal waits for the one-second reset to finish.
                await ResetButton(item as CommandItemViewModel).ConfigureAwait(true);
                realm.TryDispose();
            }
        }
        #endregion

        #region Private Methods
        private async Task ResetButton(CommandItemViewModel c)
        {
            await Task.Delay(1000).ConfigureAwait(true);
            c.ActiveStatus = ItemsState.NotActive;
        }

        /// <summary>
        /// Picks the modality in this order: dead zone, then the centralized on behaviour, then the
        /// stored on modality, then "Auto". Unlike the off path, the default does not depend on
        /// type, so an SS_Clima_Control unit with no record gets "Auto" on SFE_Cmd_HVACModeControl.
        /// </summary>
        private void SendHvacModalityCommand(SystemFunctionData clima, Realms.Realm realm)
        {
            var realChangeOver = clima.States?.FirstOrDefault(c => c.Sfetype == "SFE_State_ChangeOverMode")?.Value;
            var isDeadZone = realChangeOver == "Dead zone";

            var commandStr = clima.Sstype == "SS_Clima_Control" ? "SFE_Cmd_HVACModeControl" : "SFE_Cmd_HVACMode";
            string modality;

            if (isDeadZone)
            {
                modality = "Manual";
                // In dead zone the value is "Manual" on the dead-zone command, for every Sstype.
                commandStr = "SFE_Cmd_HVACModeDeadZone";
            }
            else if (ClimaHelper.IsCentralizedClimaAllowed(clima))
            {
                modality = GetOnModalityForCentralizedClima(clima);
            }
            else
            {
                var onOffModality = Queries.GetClimaOnOffModalityDataByUid(realm, clima.Uid);
                // OnModality is cast to the OnOffModality enum, and the name of that member is
                // what is sent.
                modality = onOffModality != null ? ((OnOffModality)onOffModality.OnModality).ToString() : "Auto";
            }

            var command = clima.Commands.FirstOrDefault(c => commandStr.Equals(c.Sfetype));
            if (command != null)
            {
                // Nothing is sent if the unit lacks the chosen command.
                ConnectionSetupService.Instance.SendCommand(modality, command, clima.GatewayUid);
            }
        }

        private string GetOnModalityForCentralizedClima(SystemFunctionData clima)
        {
            // An empty string comes back when the OnBehaviour state is absent.
            return clima.States.FirstOrDefault(x => x.Sfetype == "SFE_State_OnBehaviour")?.Value ?? "";
        }
        #endregion
    }
}
