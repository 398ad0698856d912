/*
 * Runs a scenario when its tile is tapped. The tile is marked active and the model's execute
 * command is sent with the model's gateway Uid. After 1.5 seconds the tile goes back to not
 * active, even if no command was found.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Widgets.IconWidget.ViewModels;
using ByMeLib.Connections;
using static ByMeLib.Constants;
using ByMeLib.DataModel;


namespace Widgets.Common.CommonBehaviour
{
    public class SceneryItemBehavior : IBehavior
    {
        public event EventHandler RemoveElementEvent;
        public event EventHandler AddElementEvent;

        public bool CanDoAction(EventArgsItemClicked args)
        {
            return args.ClickedItem.Model.Category == ItemsCategory.Scenario;
        }

        /// <summary>
        /// async void makes this fire-and-forget, so the caller cannot await the reset or catch its
        /// exceptions.
        /// </summary>
        public async void DoAction(EventArgsItemClicked args)
        {
            var item = args.ClickedItem;
            // If the model is not SceneryData, nothing happens, even though CanDoAction accepted
            // the category.
            if (item.Model is SceneryData sceneryData)
            {
                // This is null when Commands is null or when no command has that Sfetype, and the
                // null case leads to the error log.
                var actionCommand = item.Model.Commands?.FirstOrDefault(c => "SFE_Cmd_Execute".Equals(c.Sfetype));

                var gatewayUid = item.Model.GatewayUid;

                item.ActiveStatus = ItemsState.Active;

                if (actionCommand != null)
                {
                    ConnectionSetupService.Instance.SendCommand("Execute", actionCommand, gatewayUid);
                    
                }
                else
                {
                    Comm.Log.LogBroker.Instance.TraceError("command SFE_Cmd_Execute not found for this Item");
                }

                // Sets the state to NotActive after a fixed 1500 ms delay.
                await ResetButton(item);

            }
        }

        private async Task ResetButton(IconWidgetViewModel item)
        {
            await Task.Delay(1500);
            item.ActiveStatus = ItemsState.NotActive;
        }
    }
}
