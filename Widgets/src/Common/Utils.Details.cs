using Widgets.ByMeListWidget.ByMeRowWidget;
using Widgets.IconWidget.ViewModels;
using static ByMeLib.Constants;

namespace Widgets.Common
{
    public static partial class Utils
    {
        /// <summary>
        /// The row cache of the platform's list renderer, set by the platform; the lists flush it
        /// when they close. Null where the platform keeps none.
        /// </summary>
        public static IFastCellCache FastCellCache { get; set; }

        /// <summary>
        /// Shows an on/off tile in its new state before the gateway confirms it and returns the
        /// value to send: an active tile turns inactive and gives "Off", any other turns active and
        /// gives "On".
        /// </summary>
        public static string ForceIconUpdateBeforeChangeStatus(IconWidgetViewModel viewModel)
        {
            var turnOn = viewModel.ActiveStatus != ItemsState.Active;
            viewModel.ActiveStatus = turnOn ? ItemsState.Active : ItemsState.NotActive;
            return turnOn ? "On" : "Off";
        }
    }
}
