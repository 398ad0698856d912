using System;
using System.Globalization;
using System.Linq;
using ByMeLib.Connections;
using static ByMeLib.Constants;
using ByMeLib.Database;
using ByMeLib.DataModel;
using ByMeLib.ExtensionsAndUtils;
using Realms;
using Widgets.CommonLandscapeView.Audio.Common;
using Widgets.CommonLandscapeView.Audio.Controls;
using Widgets.SimpleSlider;
using Widgets.ViewModels;
using Xamarin.Forms;

namespace Widgets.CommonLandscapeView.Audio.Model
{
    /// <summary>
    /// One audio zone: its system function (re-read by GetAudioSf on every change the page is
    /// told of), its on/off state, volume, and the panel of the source it plays.
    /// </summary>
    public class AudioViewModel : BaseViewModel, IDisposable
    {
        private readonly Realm _realm;
        private readonly IDisposable _subscription;
        private string _sourceTitle;
        private AudioControl _customContentView;
        private SystemFunctionData _currentSource;
        private int _strokeSize;
        private int _widgetTextSize;
        private int _sliderWidth;
        private int _sliderHeight;
        private GridLength _rowCommandsSize;
        private GridLength _rowVolumeSize;

        public AudioViewModel(string uid, bool isScenario, NotificationCallbackDelegate<SystemFunctionData> audioCallback)
        {
            Uid = uid;
            IsScenario = isScenario;
            _realm = ByMeRealmProvider.GetRealm();
            GetAudioSf();
            Title = AudioSf?.TryGetLocalizedName();
            _subscription = Queries.GetAudioByUid(_realm, uid).SubscribeForNotifications(audioCallback);
        }

        public string Uid { get; }

        public bool IsScenario { get; }

        public SystemFunctionData AudioSf { get; private set; }

        /// <summary>
        /// Active while the zone reports "On"; any other value, or none, is not active.
        /// </summary>
        public ItemsState ActiveStatus =>
            AudioSf?.States?.FirstOrDefault(s => s.Sfetype == "SFE_State_OnOff")?.Value == "On"
                ? ItemsState.Active
                : ItemsState.NotActive;

        public EventHandler<int> ModifyRadioEventHandler { get; set; }

        public EventHandler SelectMusicEventHandler { get; set; }

        public string SourceTitle
        {
            get => _sourceTitle;
            set => SetProperty(ref _sourceTitle, value);
        }

        public AudioControl CustomContentView
        {
            get => _customContentView;
            set => SetProperty(ref _customContentView, value);
        }

        public int StrokeSize
        {
            get => _strokeSize;
            set => SetProperty(ref _strokeSize, value);
        }

        public int WidgetTextSize
        {
            get => _widgetTextSize;
            set => SetProperty(ref _widgetTextSize, value);
        }

        public int SliderWidth
        {
            get => _sliderWidth;
            set => SetProperty(ref _sliderWidth, value);
        }

        public int SliderHeight
        {
            get => _sliderHeight;
            set => SetProperty(ref _sliderHeight, value);
        }

        public GridLength RowCommandsSize
        {
            get => _rowCommandsSize;
            set => SetProperty(ref _rowCommandsSize, value);
        }

        public GridLength RowVolumeSize
        {
            get => _rowVolumeSize;
            set => SetProperty(ref _rowVolumeSize, value);
        }

        public void GetAudioSf() => AudioSf = CommonCommandAudio.GetAudioSf(_realm, Uid);

        public SystemFunctionData GetCurrentAudioSource() => _currentSource;

        /// <summary>
        /// "On" is answered with "Off", anything else with "On".
        /// </summary>
        public void OnOffCommandIconTapped(object sender, EventArgs e)
        {
            var state = AudioSf?.States?.FirstOrDefault(s => s.Sfetype == "SFE_State_OnOff")?.Value;
            CommonCommandAudio.ExecuteCommandActionButton(AudioSf, "SFE_Cmd_OnOff", state == "On" ? "Off" : "On");
        }

        public void Slider_ValueChanged(object sender, SliderEventArgs e)
        {
            // The volume the zone reports, shown on the slider, is not sent back to it.
            var volume = Math.Round(e.Value).ToString(CultureInfo.InvariantCulture);
            if (AudioSf?.States?.FirstOrDefault(s => s.Sfetype == "SFE_State_Volume")?.Value != volume)
                CommonCommandAudio.ExecuteCommandActionButton(AudioSf, "SFE_Cmd_Volume", volume);
        }

        /// <summary>
        /// Finds the source whose SFE_State_SourceId is sourceId and shows its panel; unknown
        /// sources have none.
        /// </summary>
        public void SourcePage_SourceSelected(object sender, string sourceId)
        {
            _currentSource = Queries.GetAvailableAudioSources(_realm).ToList()
                .FirstOrDefault(sf => sf.States?.FirstOrDefault(s => s.Sfetype == "SFE_State_SourceId")?.Value == sourceId);
            SourceTitle = _currentSource?.TryGetLocalizedName();
            CustomContentView.TryDispose();
            CustomContentView = _currentSource?.Sstype switch
            {
                "SS_Audio_RCA" => new RCAAudioControl(_currentSource.Uid),
                "SS_Audio_Bluetooth" => new BluetoothAudioControl(_currentSource.Uid),
                "SS_Audio_DockingStation" => new DockingStationAudioControl(_currentSource.Uid) { ChooseButtonClicked = (s, e) => SelectMusicEventHandler?.Invoke(s, e) },
                "SS_Audio_RadioFM" => Radio(_currentSource.Uid),
                _ => null
            };
        }

        private RadioAudioControl Radio(string uid)
        {
            var radio = new RadioAudioControl(uid);
            radio.ModifyRadio += (s, index) => ModifyRadioEventHandler?.Invoke(s, index);
            return radio;
        }

        public new void SetSize(double width, double height)
        {
            base.SetSize(width, height);
            SliderHeight = (int)(height * 0.5);
            SliderWidth = IsMobile ? (int)(width * 0.9) : (int)(width * 0.05);
            WidgetTextSize = (int)(height * 0.037);
            StrokeSize = IsMobile ? 3 : 5;
            RowCommandsSize = new GridLength(height * 0.2);
            RowVolumeSize = new GridLength(height * 0.15);
        }

        public void Dispose()
        {
            _subscription.TryDispose();
            CustomContentView.TryDispose();
            _realm.TryDispose();
        }
    }
}
