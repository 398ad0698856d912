using System.Globalization;
using System.Linq;
using ByMeLib;
using ByMeLib.Connections;
using ByMeLib.Database;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Resx;
using Widgets.CommonLandscapeView.Audio;
using Xamarin.Forms;

namespace Widgets.CommonLandscapeView.Clima.TimedManualDuration.View
{
    /// <summary>
    /// The duration of a clima zone's timed manual mode: a time picker placed by the grid
    /// proportions of TimedManualDurationModel, from the zone's timed manual minutes; accepting sends
    /// the minutes picked as its timed manual command.
    /// </summary>
    public class TimedManualDuration : ByMeContentPage
    {
        public string ClimaUid { get; }

        readonly Widgets.TimePicker.TimePicker _timePicker;

        public TimedManualDuration(string climaUid)
        {
            ClimaUid = climaUid;
            var realm = ByMeRealmProvider.GetRealm();
            var minutes = realm.GetClimaByUid(climaUid)?.States.FirstOrDefault(s => s.Sfetype == Constants.ClimaState.State_TimedManual)?.Value;
            realm.TryDispose();
            Title = AppResources.TimedManualDurationTitle;
            var model = new TimedManualDurationModel();
            BindingContext = model;

            var grid = new Grid();
            grid.RowDefinitions.Add(new RowDefinition { Height = model.TimerPickerTopMargin });
            grid.RowDefinitions.Add(new RowDefinition { Height = model.TimerPickerRow });
            grid.RowDefinitions.Add(new RowDefinition { Height = model.TimerPickerBottomMargin });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = model.TimerPickerHorizontalMargin });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = model.TimerPickerHorizontalRow });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = model.TimerPickerHorizontalMargin });
            double.TryParse(minutes, NumberStyles.Any, CultureInfo.InvariantCulture, out double value);
            _timePicker = new Widgets.TimePicker.TimePicker { Value = value, UnitMeasure = AppResources.MinutesUnitMeasure };
            grid.Children.Add(_timePicker, 1, 1);
            Content = AudioPageLayout.Create(this, Title, null, grid, Accept);
        }

        private void Accept()
        {
            var realm = ByMeRealmProvider.GetRealm();
            var clima = realm.GetClimaByUid(ClimaUid);
            if (clima?.Commands.FirstOrDefault(c => c.Sfetype == Constants.ClimaCommands.Cmd_TimedManual) is { } command)
                ConnectionSetupService.Instance.SendCommand(((int)_timePicker.Value).ToString(CultureInfo.InvariantCulture), command, clima.GatewayUid);
            realm.TryDispose();
        }
    }
}
