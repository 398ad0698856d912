using System;
using ByMeLib.ExtensionsAndUtils;
using Widgets.CommonLandscapeView.SystemFunctionDetails.Access;
using static ByMeLib.Constants;
using Xamarin.Forms;

namespace Widgets.Common.CommonBehaviour
{
    /// <summary>
    /// Opens the toggle page of a door, gate or contact. In scenario mode the page's accept and
    /// close buttons become add and remove events.
    /// </summary>
    public class AccessBehaviour : IBehavior
    {
        public event EventHandler RemoveElementEvent;
        public event EventHandler AddElementEvent;
        public bool IsScenario { get; set; }

        public bool CanDoAction(EventArgsItemClicked args) =>
            args.ClickedItem?.Model?.Category == ItemsCategory.AccessDoor;

        public void DoAction(EventArgsItemClicked args)
        {
            var page = new AccessToggle(args.ClickedItem.Model.Uid);

            if (IsScenario)
                ScenarioPageEvents.Relay(page, () => AddElementEvent?.Invoke(this, null), () => RemoveElementEvent?.Invoke(this, null));

            Application.Current.MainPage.Navigation.TryPushAsync(page);
        }
    }
}
