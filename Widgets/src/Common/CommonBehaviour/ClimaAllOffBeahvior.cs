/*
 * Switches off every clima in the database when the all-off command tile is clicked, then marks
 * the tile active for one second. DoAction reads all climas through one Realm instance. For each
 * unit whose out-status allows it, it either sends a plain "Off" on the OnOff command or hands the
 * unit to SendHvacModalityCommand, which picks both the HVAC command and the modality value. The
 * same Realm serves the stored on/off configuration lookup and is disposed only after the tile has
 * been reset.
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
    public class ClimaAllOffBeahvior :IBehavior
    {
        #region Public Events
        public event EventHandler RemoveElementEvent;
        public event EventHandler AddElementEvent;
        #endregion

        #region Public Methods
        public bool CanDoAction(EventArgsItemClicked args)
        {
            // The direct cast assumes the clicked model implements IPlantObject; any other model
            // throws InvalidCastException here.
            return ((IPlantObject)args.ClickedItem.Model).Category == ItemsCategory.ClimaAllOff;
        }

        public async void DoAction(EventArgsItemClicked args)
        {
            var item = args.ClickedItem;
            // A second click while the tile is still Active, inside the one-second reset window,
            // fails this check, so the commands are not sent twice.
            if (item.Model is CommandItemModel && item.ActiveStatus == ItemsState.NotActive)
            {
                Realms.Realm realm = ByMeRealmProvider.GetRealm(false);
                foreach (var clima in Queries.GetClimas(realm))
                    {
                        // Units with any of these five Sstype values get the plain OnOff command;
                        // every other clima goes through the HVAC modality path.
                        var isVrv = clima.Sstype == "SS_Clima_Mitsubishi" ||
                                    clima.Sstype == "SS_Clima_MitsubishiNoFan" ||
                                    clima.Sstype == "SS_Clima_LG" ||
                                    clima.Sstype == "SS_Clima_Daikin" ||
                                    clima.Sstype == "SS_Clima_DaikinVRV";

                        // A missing OutStatus state counts as true, so such climas are included;
                        // only a present state with Enable false skips the unit.
                        var isOut = clima.States.FirstOrDefault(c => "SFE_State_OutStatus".Equals(c.Sfetype))?.Enable ?? true;

                        if (isOut)
                        {
                            if (isVrv)
                            {
                                var cmd = clima.Commands.FirstOrDefault(c => "SFE_Cmd_OnOff".Equals(c.Sfetype));
                                // A unit without an SFE_Cmd_OnOff command is skipped and nothing
                                // is sent for it.
                                if (cmd != null)
                                {
                                    ConnectionSetupService.Instance.SendCommand("Off", cmd, clima.GatewayUid);
                                }
                            }
                            else
                            {
                                SendHvacModalityCommand(clima, realm);
                            }
                        }
                    } 

                // The Realm is disposed only after the awaited one-second reset, so it stays open
                // for that whole time.
                item.ActiveStatus = ItemsState.Active;
                await ResetButton(item as CommandItemViewModel).ConfigureAwait(true);
                realm.TryDispose();
            }
        }
        #endregion

        #region Private Methods
        private async Task ResetButton(CommandItemViewModel c)
        {
            // ConfigureAwait(true) keeps the status reset on the calling UI context.
            await Task.Delay(1000).ConfigureAwait(true);
            c.ActiveStatus = ItemsState.NotActive;
        }

        /// <summary>
        /// Picks the modality in this order: dead zone, then centralized off behaviour, then the
        /// stored off modality, then a default by type. For example, an SS_Clima_Control unit with
        /// no dead zone, no centralized mode and no stored record gets "Off" on
        /// SFE_Cmd_HVACModeControl, while any other Sstype gets "Protection" on SFE_Cmd_HVACMode.
        /// </summary>
        private void SendHvacModalityCommand(SystemFunctionData clima, Realms.Realm realm)
        {
            var realChangeOver = clima.States?.FirstOrDefault(c => c.Sfetype == "SFE_State_ChangeOverMode")?.Value;
            var isDeadZone = realChangeOver == "Dead zone";

            var commandStr = clima.Sstype == "SS_Clima_Control" ? "SFE_Cmd_HVACModeControl" : "SFE_Cmd_HVACMode";
            string modality;

            if (isDeadZone)
            {
                modality = "Off";
                // Dead zone replaces the command chosen above, whatever the Sstype.
                commandStr = "SFE_Cmd_HVACModeDeadZone";
            }
            else if (ClimaHelper.IsCentralizedClimaAllowed(clima))
            {
                modality = GetOffModalityForCentralizedClima(clima);
            }
            else
            {
                var onOffModality = Queries.GetClimaOnOffModalityDataByUid(realm, clima.Uid);
                if (onOffModality != null)
                {
                    // The stored value is cast to the OnOffModality enum, and the name of that
                    // enum member is the string sent.
                    modality = ((OnOffModality)onOffModality.OffModality).ToString();
                }
                else
                {
                    modality = clima.Sstype == "SS_Clima_Control" ? "Off" : "Protection";
                }
            }

            var command = clima.Commands.FirstOrDefault(c => commandStr.Equals(c.Sfetype));
            if (command != null)
            {
                ConnectionSetupService.Instance.SendCommand(modality, command, clima.GatewayUid);
            }
        }

        private string GetOffModalityForCentralizedClima(SystemFunctionData clima)
        {
            // Returns the empty string when the unit has no OffBehaviour state, and that empty
            // value is then sent as the modality.
            return clima.States.FirstOrDefault(x => x.Sfetype == "SFE_State_OffBehaviour")?.Value ?? "";
        }
        #endregion
    }
}
