using ByMeLib.Resx;
using Xamarin.Forms;

namespace Widgets.CommonLandscapeView.Clima.TimedManualDuration.View
{
    /// <summary>
    /// The duration of a clima zone's timed manual mode: a time picker placed by the grid
    /// proportions of TimedManualDurationModel.
    /// </summary>
    public class TimedManualDuration : ByMeContentPage
    {
        public string ClimaUid { get; }

        public TimedManualDuration(string climaUid)
        {
            ClimaUid = climaUid;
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
            grid.Children.Add(new Widgets.TimePicker.TimePicker(), 1, 1);
            Content = grid;
        }
    }
}
