using System.Globalization;
using System.Linq;
using ByMeLib.Database;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Helper;
using ByMeLib.Resx;
using Widgets.CommonLandscapeView.Audio.Common;
using Widgets.CustomButton;
using Xamarin.Forms;
using static ByMeLib.Constants;

namespace Widgets.CommonLandscapeView.Audio
{
    /// <summary>
    /// The audio zone's sleep timer: minutes picked from the zone's stored setting; accepting sends
    /// the setting and puts the zone to sleep, or wakes it when no minutes are left.
    /// </summary>
    public class SleepTimerPage : ByMeContentPage
    {
        private readonly string _audioUid;
        private readonly Widgets.TimePicker.TimePicker _timePicker;

        public SleepTimerPage(string audioUid)
        {
            NavigationPage.SetHasNavigationBar(this, false);
            _audioUid = audioUid;
            var realm = ByMeRealmProvider.GetRealm();
            var setting = CommonCommandAudio.GetAudioSf(realm, audioUid)?.States?.FirstOrDefault(s => s.Sfetype == AudioState.State_SleepSetting)?.Value;
            double.TryParse(setting, NumberStyles.Any, CultureInfo.InvariantCulture, out double minutes);
            realm.TryDispose();
            _timePicker = new Widgets.TimePicker.TimePicker
            {
                LowerBound = 0,
                Value = minutes,
                UnitMeasure = AppResources.ShortMinutesUnitMeasure
            };

            Content = AudioPageLayout.Create(this, AppResources.SleepTimerPageTitle, AppResources.SleepTimerPageSubitle,
                _timePicker, Accept);
        }

        private void Accept()
        {
            var minutes = (int)_timePicker.Value;
            var realm = ByMeRealmProvider.GetRealm();
            var audioSf = CommonCommandAudio.GetAudioSf(realm, _audioUid);
            CommonCommandAudio.ExecuteCommandActionButton(audioSf, AudioCommand.Cmd_SleepSetting, minutes.ToString(CultureInfo.InvariantCulture));
            CommonCommandAudio.ExecuteCommandActionButton(audioSf, AudioCommand.Cmd_Sleep,
                minutes > 0 ? AudioCommandValues.Sleep : AudioCommandValues.Awake);
            realm.TryDispose();
        }
    }

    /// <summary>
    /// The audio setting pages' (and the clima's timed manual duration's) frame: title, subtitle, the
    /// page's view, and close/accept buttons (accept runs the page's action, both close the page).
    /// </summary>
    internal static class AudioPageLayout
    {
        public static View Create(Page page, string title, string subtitle, View content, System.Action accept)
        {
            var close = new CloseButton { Style = UIHelper.PoupUpButtonStyle };
            var acceptButton = new AcceptButton { Style = UIHelper.PoupUpButtonStyle };
            close.Clicked += (s, e) => page.Navigation.RemovePage(page);
            acceptButton.Clicked += (s, e) =>
            {
                accept();
                page.Navigation.RemovePage(page);
            };

            var buttons = new Grid();
            buttons.Children.Add(close, 0, 0);
            buttons.Children.Add(acceptButton, 1, 0);
            var layout = new StackLayout { BackgroundColor = UIHelper.DarkGray };
            layout.Children.Add(new Label { Text = title, TextColor = Color.White, FontSize = UIMeasure.BigFontSize_Default });
            if (subtitle != null)
                layout.Children.Add(new Label { Text = subtitle, TextColor = UIHelper.TextLightGray });
            layout.Children.Add(content);
            layout.Children.Add(buttons);
            return layout;
        }
    }
}
