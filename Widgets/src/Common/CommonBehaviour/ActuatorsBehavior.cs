using System;
using ByMeLib.ExtensionsAndUtils;
using Widgets.CommonLandscapeView.SystemFunctionDetails.Access;
using Widgets.CommonLandscapeView.SystemFunctionDetails.AutomationDetails;
using Widgets.CommonLandscapeView.SystemFunctionDetails.LightsDetails;
using Xamarin.Forms;
using static ByMeLib.Constants;

namespace Widgets.Common.CommonBehaviour
{
    /// <summary>
    /// Opens the page of a two-wire or SIP actuator by what it drives: a light, an access or an
    /// automation. In scenario mode the page's accept and close buttons become add and remove
    /// events.
    /// </summary>
    public class ActuatorsBehavior : IBehavior
    {
        public event EventHandler RemoveElementEvent;
        public event EventHandler AddElementEvent;
        public bool IsScenario { get; set; }

        public bool CanDoAction(EventArgsItemClicked args) =>
            args.ClickedItem?.Model?.Category == ItemsCategory.ActuatorsVG2F;

        public void DoAction(EventArgsItemClicked args)
        {
            var model = args.ClickedItem.Model;
            Page page;
            switch (model.SubCategory)
            {
                case "SS_Actuator_Light_2F":
                case "SS_Actuator_Light_Sip":
                    page = new LightOnOff(model.Uid);
                    break;
                case "SS_Actuator_Access_2F":
                case "SS_Actuator_Access_Sip":
                    page = new AccessToggle(model.Uid);
                    break;
                default:
                    page = new AutomationDimmerDetailsPortrait(model.Id, IsScenario);
                    break;
            }

            if (IsScenario)
                ScenarioPageEvents.Relay(page, () => AddElementEvent?.Invoke(this, null), () => RemoveElementEvent?.Invoke(this, null));

            Application.Current.MainPage.Navigation.TryPushAsync(page);
        }
    }
}
