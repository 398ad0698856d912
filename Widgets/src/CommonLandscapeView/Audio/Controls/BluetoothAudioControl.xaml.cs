/*
 * Shows a Bluetooth audio source as previous, play/pause and next buttons plus track, artist and
 * album labels. The constructor builds the buttons, subscribes to a Realm query for the system
 * function with the given uid, and fills the labels from its states. Each Realm change
 * notification reloads the cached system function and refreshes the labels and play button. Button
 * taps look up the matching command on that cached object and send it with its gateway uid.
 * Dispose releases the subscription, the play button and the Realm instance.
 */
using System;
using System.Linq;
using ByMeLib.Connections;
using static ByMeLib.Constants;
using ByMeLib.DataModel;
using ByMeLib.Database;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Helper;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Comm.Common;
using ByMeLib.Resx;
using Widgets.IconWidget;
using Widgets.IconWidget.ViewModels;
using Element = Xamarin.Forms.Element;
using Realms;

namespace Widgets.CommonLandscapeView.Audio.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BluetoothAudioControl : AudioControl
    {
        private readonly string _uid;
        private SystemFunctionData _bluetoothSf;
        private readonly Realm _realm;
        /// <summary>
        /// True only when the PlayPause state value is exactly "Play"; it picks both the icon shown
        /// and the value a tap sends.
        /// </summary>
        private bool _isPlaying;

        private IDisposable _blSubscription;
        private IconWidgetView _playBtn;



        public BluetoothAudioControl(string audioUid)
        {
            InitializeComponent();

            _realm = ByMeLib.Database.ByMeRealmProvider.GetRealm();

            _uid = audioUid;

            // Buttons are built first so that UpdateValues below finds _playBtn set and can show
            // the correct play or pause icon.
            InitButtons();
            RegisterForNotifications();
            UpdateValues();
        }

        private void InitButtons()
        {
            var prevViewModel = new IconWidgetViewModel
            {
                State = IconWidgetState.NotActive,
                Shape = IconWidgetShape.Circle,
                SvgName = "SS_Audio_RadioFM_FMFrequency_Cmd_PREV",
                Title = AppResources.AudioPrevTitle,
                IsTrasparent = false
            };

            var prev = new IconWidgetView
            {
                ViewModel = prevViewModel
            };
            // "Down" asks the SkipTrack command for the previous track; "Up" on the next button
            // asks for the following one.
            prev.TapCmd = new Command(s =>
            {
                SendSkipTrack("Down");
            });
            previousLayout.Children.Add(prev);


            var nextViewModel = new IconWidgetViewModel
            {
                State = IconWidgetState.NotActive,
                Shape = IconWidgetShape.Circle,
                SvgName = "SS_Audio_RadioFM_FMFrequency_Cmd_NEXT",
                Title = AppResources.AudioNextTitle,
                IsTrasparent = false
            };

            var next = new IconWidgetView
            {
                ViewModel = nextViewModel
            };
            next.TapCmd = new Command(s =>
            {
                SendSkipTrack("Up");
            });
            nextLayout.Children.Add(next);

            var playViewModel = new IconWidgetViewModel
            {
                State = IconWidgetState.NotActive,
                Shape = IconWidgetShape.Circle,
                SvgName = "SS_Audio_Play_Cmd_PLAY",
                Title = AppResources.AudioPlayTitle,
                IsTrasparent = false
            };

            _playBtn = new IconWidgetView
            {
                ViewModel = playViewModel
            };
            // A tap sends the opposite of the current state: "Pause" while playing, "Play"
            // otherwise. Without a PlayPause command on the system function the tap does nothing.
            _playBtn.TapCmd = new Command(s =>
            {
                var bluetooth = _bluetoothSf?.Commands?.FirstOrDefault(cmd => "SFE_Cmd_PlayPause".Equals(cmd.Sfetype));
                var value = _isPlaying ? "Pause" : "Play";
                if (bluetooth != null)
                {
                    ConnectionSetupService.Instance.SendCommand(value, bluetooth, _bluetoothSf?.GatewayUid);
                }
            });
            playLayout.Children.Add(_playBtn);
        }

        private void RegisterForNotifications()
        {
            var sfColl = Queries.GetAudioBluetoothByUid(_realm, _uid);

            // The subscription handle is kept so Dispose can stop notifications before the Realm
            // is closed.
            _blSubscription = sfColl.SubscribeForNotifications(BtCallback);

            // The current value is read at once so the constructor can fill the labels before any
            // notification arrives.
            _bluetoothSf = sfColl.FirstOrDefault();
        }

        private void BtCallback(IRealmCollection<SystemFunctionData> sender, ChangeSet changes, Exception error)
        {
            // Notifications that carry an error or no change set are ignored, leaving the cached
            // object and labels as they were.
            if (error == null && changes != null)
            {

                // Re-queries by uid; if the record is gone this becomes null and every label is
                // cleared below.
                _bluetoothSf = Queries.GetAudioBluetoothByUid(_realm, _uid).FirstOrDefault();
                UpdateValues();
            }
        }

        private void UpdateValues()
        {
            try
            {
                // For example, a state value of "Pause", or no PlayPause state at all, gives false
                // and the play icon.
                _isPlaying = _bluetoothSf?.States?.FirstOrDefault(state => "SFE_State_PlayPause".Equals(state.Sfetype))?.Value == "Play";
                UpdatePlayPauseButton();
                TrackLabel.Text = _bluetoothSf?.States?.FirstOrDefault(state => "SFE_State_CurrentTrack".Equals(state.Sfetype))?.Value;
                ArtistLabel.Text = _bluetoothSf?.States?.FirstOrDefault(state => "SFE_State_CurrentArtist".Equals(state.Sfetype))?.Value;
                AlbumLabel.Text = _bluetoothSf?.States?.FirstOrDefault(state => "SFE_State_CurrentAlbum".Equals(state.Sfetype))?.Value;
            }
            catch (Exception ex)
            {
                // Any exception from the lookups or label updates is traced and swallowed, so a
                // notification cannot throw out of this control.
                ex.TraceException(true);
            }
        }

        private void UpdatePlayPauseButton()
        {
            if (_playBtn != null)
            {
                _playBtn.ViewModel.SvgName = _isPlaying ? "SS_Audio_Pause_Cmd_PAUSE" : "SS_Audio_Play_Cmd_PLAY";
                _playBtn.ViewModel.Title = _isPlaying ? AppResources.AudioPauseTitle : AppResources.AudioPlayTitle;
                // The view model change alone is not enough; the surface is redrawn so the new
                // icon appears.
                _playBtn?.InvalidateSurface();
            }
        }

        private void SendSkipTrack(string commandValue)
        {
            var skipTrackCmd = _bluetoothSf?.Commands?.FirstOrDefault(cmd => "SFE_Cmd_SkipTrack".Equals(cmd.Sfetype));
            if (skipTrackCmd != null)
            {
                ConnectionSetupService.Instance.SendCommand(commandValue, skipTrackCmd, _bluetoothSf?.GatewayUid);
            }
        }

        public override void Dispose()
        {
            // The subscription and button are released before the Realm they depend on.
            _blSubscription?.TryDispose();
            _playBtn?.TryDispose();
            _realm?.TryDispose();
        }
    }
}
