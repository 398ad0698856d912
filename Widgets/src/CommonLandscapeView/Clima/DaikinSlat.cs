/*
 * Builds the Daikin slat with two toggle widgets, horizontal swing and vertical swing. Each widget
 * pairs a command element type with a state element type. A tap looks up the zone in a fresh
 * realm, reads the matching state and sends a value derived from it through InvertOnOffState to
 * the zone's gateway. On init and on every status change, each widget is repainted from the state
 * whose element type equals its dictionary key. Only the exact value "On" counts as active.
 */
using Swordfish.NET.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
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
    public class DaikinSlat : SlatBase
    {
        /// <summary>
        /// The icon colours are converted to SkiaSharp colours once, in the constructor, and are
        /// reused on every repaint.
        /// </summary>
        private readonly SkiaSharp.SKColor DarkColorIcon;
        private readonly SkiaSharp.SKColor LightColorIcon;

        public DaikinSlat(string uid) : base(uid, false)
        {
            DarkColorIcon = UIHelper.IconDarkSvg.ToSKColor();
            LightColorIcon = UIHelper.IconLightSvg.ToSKColor();
        }

        protected override void AddCommands(SystemFunctionData sf)
        {
            // The arguments are the localised label, a DP_ key, the command element type and the
            // state element type. The state type is the one later matched against the widget keys
            // in OnChangeStatus.
            TryCreateAndAddCommand(sf, AppResources.DaikinHorizontalSwing, "DP_SwingHorizontal",
                                   "SFE_Cmd_HorizontalSwing", "SFE_State_HorizontalSwing");
            TryCreateAndAddCommand(sf, AppResources.DaikinVerticalSwing, "DP_SwingVer",
                                   "SFE_Cmd_VerticalSwing", "SFE_State_VerticalSwing");
        }

        /// <summary>
        /// The cmd and state arguments are the element-type strings registered in AddCommands for
        /// the tapped widget.
        /// </summary>
        protected override void OnCommand(IconWidgetViewModel viewModel, string cmd, string state)
        {
            var realm = ByMeRealmProvider.GetRealm(false);
            var clima = Queries.GetClimaByUid(realm, Uid);

            // If the zone is not found, the realm is still disposed before returning, and nothing
            // is sent.
            if (clima == null)
            {
                LogBroker.Instance.TraceWarning("Clima is null. Cannot send command");
                realm.TryDispose();
                return;
            }

            // This is null when the zone has no state of this type. The null is passed on as is,
            // together with the "On" argument.
            var currentStatus = clima.States?.FirstOrDefault(sfe => sfe.Sfetype == state);

            // current status = NULL => default On
            var onOffActionCommand = clima.Commands?.FirstOrDefault(sfe => sfe.Sfetype == cmd);

            ConnectionSetupService.Instance.SendCommand(
                InvertOnOffState(currentStatus?.Value, "On"), onOffActionCommand, clima.UuidGateway);

            realm.TryDispose();
        }

        protected override void OnInit(SystemFunctionData sf, IDictionary<string, IconWidgetView> commandWidgets)
        {
            base.OnInit(sf, commandWidgets);

            // The widgets are repainted right after the base init, so they show the stored state
            // before any change notification arrives.
            OnChangeStatus(sf, commandWidgets);
        }

        protected override void OnChangeStatus(SystemFunctionData sf, IDictionary<string, IconWidgetView> commandWidgets)
        {
            base.OnChangeStatus(sf, commandWidgets);

            foreach (var kvp in commandWidgets)
            {
                // If no state matches the key, or its value is null, the widget keeps its current
                // look.
                var value = sf?.States?.FirstOrDefault(sfe => sfe.Sfetype == kvp.Key)?.Value;

                if (value != null)
                {
                    // The comparison is exact and case-sensitive. "Off", "on" or any other
                    // non-null value gives NotActive with the light icon.
                    kvp.Value.ViewModel.State = value == "On" ? IconWidgetState.Active : IconWidgetState.NotActive;
                    kvp.Value.ViewModel.SvgColor = value == "On" ? DarkColorIcon : LightColorIcon;
                    // The background is computed from the State set two lines above, so this line
                    // must stay after that assignment.
                    kvp.Value.ViewModel.BackgroundColor = kvp.Value.ViewModel.SetBackgroundColor(kvp.Value.ViewModel.State);
                    // The redraw is signalled once, after State, icon colour and background are
                    // all updated.
                    kvp.Value.ViewModel.SendRedrawSignal();
                }
            }
        }
    }
}
