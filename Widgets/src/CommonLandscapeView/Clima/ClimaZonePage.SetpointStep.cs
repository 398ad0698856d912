/*
 * Handles the minus button of a climate zone. If the zone has a setpoint-step command, it sends a
 * single "Decrease" and stops there. Otherwise it may switch an automatic zone to timed manual
 * mode, starts the enable timer and sends the slider's shown value as an absolute setpoint. Each
 * path opens its own realm and disposes of it before leaving.
 */
using System;
using ByMeLib;
using ByMeLib.Connections;
using Xamarin.Forms;
using ByMeLib.DataModel;
using ByMeLib.Database;
using ByMeLib.ExtensionsAndUtils;
using Comm.Log;
using ByMeLib.Helper;
using System.Runtime.CompilerServices;
using ByMeLib.Resx;
using Xamarin.Essentials;
using Xamarin.Forms.Xaml;
using System.Linq;
using System.Globalization;

namespace Widgets.CommonLandscapeView.Clima
{
    public partial class ClimaZonePage : ByMeContentPage
    {
        void MinusButton_Clicked(object sender, System.EventArgs e)
        {
            var stepRealm = ByMeRealmProvider.GetRealm(false);
            var stepClima = Queries.GetClimaByUid(stepRealm, _climaUid);
            // A step command takes priority. When one exists, none of the absolute-setpoint steps
            // below run.
            var temperatureStepCommand = stepClima?.Commands?.FirstOrDefault(s => s.Sfetype == "SFE_Cmd_AmbientSetPointStep");
            if (temperatureStepCommand != null)
            {
                ConnectionSetupService.Instance.SendCommand("Decrease", temperatureStepCommand, stepClima.GatewayUid);
                // The realm is disposed on this early return as well as on the fall-through path.
                stepRealm.TryDispose();
                return;
            }
            stepRealm.TryDispose();

            // This value is used only in the debug log line below.
            var downSubTap = Widgets.Effects.LongPressEffect.NextMboxSubIntDown;
            CheckModeIsAutoAndChangeToTimedManual();

            var realm = ByMeRealmProvider.GetRealm(false);
            // A second realm is opened here because the first one was already disposed.
            var clima = Queries.GetClimaByUid(realm, _climaUid);
            // Regulator zones drive the water setpoint; all other zones drive the ambient
            // setpoint.
            var temperatureRegulatorCommand = clima?.Commands?.FirstOrDefault(s =>
              s.Sfetype == (_isClimaRegulator ? "SFE_Cmd_WaterSetpoint" : "SFE_Cmd_AmbientSetpoint"));

            LogBroker.Instance.TraceDebug($"[ClimaZonePage] [MinusButton] {downSubTap} - setpointCommand is null? {temperatureRegulatorCommand == null}");
            StartEnableTimer(TimeOutInMillisBeforeDoAction);

            if (temperatureRegulatorCommand != null)
                ConnectionSetupService.Instance.SendCommand(_temperatureSlider.GetShowedValue().ToString("0.0", CultureInfo.InvariantCulture), temperatureRegulatorCommand, clima.GatewayUid);

            realm.TryDispose();
        }
    }
}
