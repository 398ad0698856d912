using System;
using System.Linq;
using ByMeLib.Database;
using ByMeLib.DataModel;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Models.Audio;
using Realms;
using Widgets.CommonLandscapeView.Audio.Common;
using Xamarin.Forms;
using static ByMeLib.Constants;

namespace Widgets.CommonLandscapeView.Audio.Controls
{
    /// <summary>
    /// The FM radio's panel: its frequency and its memorised stations by name; a station's tap
    /// tunes to it (ChangeRadioIndex), the edit key raises ModifyRadio with the station last tuned.
    /// </summary>
    public class RadioAudioControl : AudioControl
    {
        private readonly Realm _realm;
        private readonly IDisposable _subscription;
        private readonly Label _frequency = new Label { TextColor = Color.White, HorizontalTextAlignment = TextAlignment.Center };
        private readonly StackLayout _stations = new StackLayout();
        private int _index;

        public event EventHandler<int> ModifyRadio;

        public RadioAudioControl(string radioUid)
        {
            _realm = ByMeRealmProvider.GetRealm();
            var radio = Queries.GetAudioByUid(_realm, radioUid);
            _subscription = radio.SubscribeForNotifications((s, c, e) => Show(s.FirstOrDefault()));
            Show(radio.FirstOrDefault());
            var edit = new CustomButton.SvgButton { Image = "SS_vistamb_Edit", HeightRequest = 48 };
            edit.Clicked += (s, e) => ModifyRadio?.Invoke(this, _index);
            Content = new StackLayout { Children = { _frequency, _stations, edit } };
        }

        private void Show(SystemFunctionData radio)
        {
            _frequency.Text = radio?.States?.FirstOrDefault(s => s.Sfetype == "SFE_State_FMFrequency")?.Value;
            var names = radio?.States?.FirstOrDefault(s => s.Sfetype == AudioState.State_MemFrequencyNames)?.Value;
            _stations.Children.Clear();
            var list = EditMemorizedFrequencyPage.GetNames(string.IsNullOrEmpty(names) ? new FrequencyList() : FrequencyList.Parse(names));
            for (var i = 0; i < list.Length; i++)
            {
                var index = i;
                var station = new Button { Text = list[i] ?? $"{i + 1}", IsVisible = list[i] != null };
                station.Clicked += (s, e) =>
                {
                    _index = index;
                    CommonCommandAudio.ChangeRadioIndex(CommonCommandAudio.GetAudioSf(_realm, radio?.Uid), index);
                };
                _stations.Children.Add(station);
            }
        }

        public override void Dispose()
        {
            _subscription?.Dispose();
            _realm.TryDispose();
        }
    }
}
