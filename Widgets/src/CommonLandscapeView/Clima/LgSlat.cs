/*
 * Builds the LG slat with four toggle widgets: left-right and up-down vane swing, and left-right
 * and up-down vane swirl. Each widget registers a command element type and a state element type. A
 * tap looks up the zone, reads the matching state value and sends the result of InvertBooleanState
 * for that value, with "False" as its second argument, to the zone's gateway. On init and after
 * each status change, every widget whose key matches a state is shown as active with the dark icon
 * only when the value is exactly "True". Any other non-null value shows it inactive with the light
 * icon.
 */
using Swordfish.NET.Collections;
using System.Collections.Generic;
using System.Linq;
using ByMeLib.Connections;
using ByMeLib.Database;
using ByMeLib.DataModel;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Helper;
using ByMeLib.Resx;
using Comm.Log;
using SkiaSharp.Views.Forms;
using Widgets.IconWidget;
using Widgets.IconWidget.ViewModels;
using Xamarin.Forms.Xaml;

namespace Widgets.CommonLandscapeView.Clima
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public class LgSlat : SlatBase
    {
        /// <summary>
        /// The colours are resolved once at construction and shared by all four widgets.
        /// </summary>
        private readonly SkiaSharp.SKColor DarkColorIcon;
        private readonly SkiaSharp.SKColor LightColorIcon;

        public LgSlat(string uid) : base(uid, false)
        {
            DarkColorIcon = UIHelper.IconDarkSvg.ToSKColor();
            LightColorIcon = UIHelper.IconLightSvg.ToSKColor();
        }

        protected override void AddCommands(SystemFunctionData sf)
        {
            // Each registration passes the label, a DP_ key, the command type used by OnCommand,
            // and the state type that OnChangeStatus looks up by widget key.
            TryCreateAndAddCommand(sf, AppResources.LgHorizontalSwing, "DP_SwingHorizontal",
                                   "SFE_Cmd_VanesLRSwing", "SFE_State_VanesLRSwing");
            TryCreateAndAddCommand(sf, AppResources.LgVerticalSwing, "DP_SwingVer",
                                   "SFE_Cmd_VanesUDSwing", "SFE_State_VanesUDSwing");
            TryCreateAndAddCommand(sf, AppResources.LgHorizontalSwirl, "DP_Vanes_Swirl_Horizontal",
                                   "SFE_Cmd_VanesLRSwirl", "SFE_State_VanesLRSwirl");
            TryCreateAndAddCommand(sf, AppResources.LgVerticalSwirl, "DP_Vanes_Swirl",
                                   "SFE_Cmd_VanesUDSwirl", "SFE_State_VanesUDSwirl");
        }

        /// <summary>
        /// The cmd and state arguments carry the element types registered for the tapped widget.
        /// The viewModel argument is not read here.
        /// </summary>
        protected override void OnCommand(IconWidgetViewModel viewModel, string cmd, string state)
        {
            var realm = ByMeRealmProvider.GetRealm(false);
            var clima = Queries.GetClimaByUid(realm, Uid);

            // If the zone is missing, a warning is logged, the realm is disposed and no command is
            // sent.
            if (clima == null)
            {
                LogBroker.Instance.TraceWarning("Clima is null. Cannot send command");
                realm.TryDispose();
                return;
            }

            // This is null when the zone has no state of this type, in which case null reaches
            // InvertBooleanState alongside "False".
            var currentStatus = clima.States?.FirstOrDefault(sfe => sfe.Sfetype == state);

            var onOffActionCommand = clima.Commands?.FirstOrDefault(sfe => sfe.Sfetype == cmd);

            // The value, the command element (possibly null) and the zone's gateway id go to the
            // shared connection service in one call.
            ConnectionSetupService.Instance.SendCommand(
                InvertBooleanState(currentStatus?.Value, "False"), onOffActionCommand, clima.UuidGateway);

            // The realm is disposed only after the send, because the clima and the command objects
            // come from it.
            realm.TryDispose();
        }

        protected override void OnInit(SystemFunctionData sf, IDictionary<string, IconWidgetView> commandWidgets)
        {
            base.OnInit(sf, commandWidgets);

            // Calling OnChangeStatus here makes the first paint reflect the stored state values.
            OnChangeStatus(sf, commandWidgets);
        }

        protected override void OnChangeStatus(SystemFunctionData sf, IDictionary<string, IconWidgetView> commandWidgets)
        {
            base.OnChangeStatus(sf, commandWidgets);

            foreach (var kvp in commandWidgets)
            {
                // Keys with no matching state, or a null value, are skipped and keep their
                // previous appearance.
                var value = sf?.States?.FirstOrDefault(sfe => sfe.Sfetype == kvp.Key)?.Value;

                if (value != null)
                {
                    // Only the exact string "True" activates the widget. For example, "true" or
                    // "False" both give NotActive.
                    kvp.Value.ViewModel.State = value == "True" ? IconWidgetState.Active : IconWidgetState.NotActive;
                    kvp.Value.ViewModel.SvgColor = value == "True" ? DarkColorIcon : LightColorIcon;
                    // This reads the State just assigned, so the order of these assignments
                    // matters.
                    kvp.Value.ViewModel.BackgroundColor = kvp.Value.ViewModel.SetBackgroundColor(kvp.Value.ViewModel.State);
                    kvp.Value.ViewModel.SendRedrawSignal();
                }
            }
        }
    }
}
