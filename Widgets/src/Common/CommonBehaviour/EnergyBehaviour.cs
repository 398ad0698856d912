using System;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.DataModel;
using Widgets.CommonLandscapeView.Energy;
using Widgets.CommonLandscapeView.Energy.View.Portrait;
using static ByMeLib.Constants;
using Xamarin.Forms;

namespace Widgets.Common.CommonBehaviour
{
    /// <summary>
    /// Opens the electricity pages from the energy category's functions: a load control its
    /// consumption page (the grid withdrawal page when it also measures production), a measured
    /// line the monitored lines, a controlled load its exclusion page; a phone gets the portrait forms.
    /// </summary>
    public class EnergyBehaviour : IBehavior
    {
        public event EventHandler RemoveElementEvent;
        public event EventHandler AddElementEvent;

        public bool CanDoAction(EventArgsItemClicked args) => args.ClickedItem?.Model is SystemFunctionData { Sftype: "SF_Energy" };

        public void DoAction(EventArgsItemClicked args)
        {
            var model = (SystemFunctionData)args.ClickedItem.Model;
            var phone = UIMeasure.DeviceType == ByMeLib.DeviceType.mobile;
            Page page = model.Sstype switch
            {
                "SS_Energy_Load" => new LoadExclusion(model),
                "SS_Energy_Measure1P" or "SS_Energy_Measure3P" => new MonitoredLines(),
                "SS_Energy_LoadControl1PProduction" or "SS_Energy_LoadControl3PProduction" => phone ? new PortraitPrelievoPage() : new PrelievoPage(),
                "SS_Energy_LoadControl1P" or "SS_Energy_LoadControl3P" => phone ? new PortraitConsumoPage() : new ConsumoPage(),
                _ => null
            };
            if (page != null)
                Application.Current.MainPage.Navigation.TryPushAsync(page);
        }
    }
}
