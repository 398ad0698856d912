using System;
using ByMeLib;
using ByMeLib.DataModel;
using ByMeLib.ExtensionsAndUtils;
using Widgets.CommonLandscapeView.SystemFunctionDetails.LightsDetails;
using Xamarin.Forms;
using static ByMeLib.Constants;

namespace Widgets.Common.CommonBehaviour
{
    /// <summary>
    /// Opens the detail page of a light by its subtype: on/off lights the switch page, dimmers
    /// the dimmer page, colour and dynamic lights the dynamic dimmer. In scenario mode the page's
    /// accept and close buttons become add and remove events.
    /// </summary>
    public class LightBehavior : IBehavior
    {
        public event EventHandler RemoveElementEvent;
        public event EventHandler AddElementEvent;
        public bool IsScenario { get; set; }

        public bool CanDoAction(EventArgsItemClicked args) =>
            args.ClickedItem?.Model?.Category == ItemsCategory.Luci;

        public void DoAction(EventArgsItemClicked args)
        {
            var model = args.ClickedItem.Model;
            Page page;
            switch (model.SubCategory)
            {
                case LightRealization.Dimmer:
                case LightRealization.ConstantControl:
                case LightRealization.PhilipsDimmer:
                    page = new LightDimmerDetailsPortrait(model.Id, IsScenario);
                    break;
                case LightRealization.DimmerRGB:
                case LightRealization.DynamicDimmer:
                case LightRealization.PhilipsDynamicDimmer:
                case LightRealization.PhilipsDimmerRGB:
                case LightRealization.PhilipsDynamicDimmerRGB:
                    var isPhilipsHue = model.SubCategory.StartsWith("SS_Light_Philips", StringComparison.Ordinal);
                    page = UIMeasure.DeviceType.IsLandscapeDevice()
                        ? new DynamicDimmer(model.Uid, IsScenario, isPhilipsHue)
                        : (Page)new DynamicDimmerPortrait(model.Uid, IsScenario, isPhilipsHue);
                    break;
                default:
                    page = new LightOnOff(model.Uid);
                    break;
            }

            if (IsScenario)
                ScenarioPageEvents.Relay(page, () => AddElementEvent?.Invoke(this, null), () => RemoveElementEvent?.Invoke(this, null));

            Application.Current.MainPage.Navigation.TryPushAsync(page);
        }
    }
}
