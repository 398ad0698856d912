using ByMeLib.Resx;
using Widgets.IconWidget.ViewModels;
using static ByMeLib.Constants;

namespace Widgets.CommonLandscapeView.SystemFunctionDetails.ShutterDetails
{
    /// <summary>
    /// A shutter with slats, neither reporting a position: the shutter's up, stop and down, then
    /// the slats' own, sent as SFE_Cmd_SlatWithoutPosition.
    /// </summary>
    public class SlatWithoutPosition : ShutterWithoutPositionDetail
    {
        public SlatWithoutPosition(IconWidgetViewModel iconWidget, bool isScenario) : base(iconWidget, isScenario, false)
        {
        }

        protected override void AddActions()
        {
            base.AddActions();
            AddAction(ImageSourceItem.ShutterUp, AppResources.SlatIncrease, ShutterCommand.Cmd_SlatWithoutPosition, "Up");
            AddAction(ImageSourceItem.ShutterStop, AppResources.SlatStop, ShutterCommand.Cmd_SlatWithoutPosition, "Stop");
            AddAction(ImageSourceItem.ShutterDown, AppResources.SlatDecrease, ShutterCommand.Cmd_SlatWithoutPosition, "Down");
        }
    }
}
