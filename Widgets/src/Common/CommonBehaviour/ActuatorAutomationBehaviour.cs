using System;
using ByMeLib.ExtensionsAndUtils;
using Widgets.CommonLandscapeView.SystemFunctionDetails.AutomationDetails;
using static ByMeLib.Constants;
using Xamarin.Forms;

namespace Widgets.Common.CommonBehaviour
{
    /// <summary>
    /// Opens the on/off page of an automation. In scenario mode the page's accept and close
    /// buttons become add and remove events.
    /// </summary>
    public class ActuatorAutomationBehaviour : IBehavior
    {
        public event EventHandler RemoveElementEvent;
        public event EventHandler AddElementEvent;
        public bool IsScenario { get; set; }

        public bool CanDoAction(EventArgsItemClicked args) =>
            args.ClickedItem?.Model?.Category == ItemsCategory.Automation;

        public void DoAction(EventArgsItemClicked args)
        {
            var page = new AutomationOnOff(args.ClickedItem.Model.Uid);

            if (IsScenario)
                ScenarioPageEvents.Relay(page, () => AddElementEvent?.Invoke(this, null), () => RemoveElementEvent?.Invoke(this, null));

            Application.Current.MainPage.Navigation.TryPushAsync(page);
        }
    }
}
