/*
 * A Xamarin.Forms audio control that shows the current track and album of one audio
 * system-function record and sends playback commands for it. The constructor loads the XAML, opens
 * a Realm, reads the record for the given uid and subscribes to changes on the records matching
 * that uid. Each qualifying change notification re-runs UpdateTitle, which pushes new text into
 * the bindable properties; their change handlers then queue the label updates on the main thread.
 * The previous, next, play and repeat buttons send fixed commands through CommonCommandAudio, and
 * Dispose releases the subscription and the Realm.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using ByMeLib;
using ByMeLib.Database;
using ByMeLib.Helper;
using Realms;
using ByMeLib.DataModel;
using Widgets.IconWidget.ViewModels;
using Widgets.IconWidget;
using Widgets.CustomButton;
using System.ComponentModel;
using Widgets.CommonLandscapeView.Audio.Common;
using System.Collections.Generic;
using ByMeLib.Resx;
using ByMeLib.ExtensionsAndUtils;

namespace Widgets.CommonLandscapeView.Audio.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DockingStationAudioControl : AudioControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Opened in the constructor and owned by this control; Dispose closes it after the
        /// subscription that depends on it.
        /// </summary>
        private readonly Realm _realmInstance;
        /// <summary>
        /// The record whose States feed the labels and which every button command targets; null
        /// when no record matches the uid, in which case UpdateTitle falls back to empty text.
        /// </summary>
        private readonly SystemFunctionData _audioSf;
        /// <summary>
        /// Keeps the change notifications alive; they only stop when this token is disposed.
        /// </summary>
        private readonly IDisposable _dockingStationSubscription;
        private IconWidgetViewModel _casualCommandIconViewModel;

        #region Property
        public static readonly BindableProperty TextSizeProperty = BindableProperty.Create("TextSize", typeof(double), typeof(DockingStationAudioControl), Constants.UIMeasure.SmallFontSize_Default);
        public double TextSize
        {
            get { return (double)GetValue(TextSizeProperty); }
            set { SetValue(TextSizeProperty, value); }
        }

        public static readonly BindableProperty TitleSelectedProperty = BindableProperty.Create("TitleSelected", typeof(string), typeof(DockingStationAudioControl), null, BindingMode.TwoWay, null, TitleSelectedPropertyChanged);
        public string TitleSelected
        {
            get { return (string)GetValue(TitleSelectedProperty); }
            set { SetValue(TitleSelectedProperty, value); }
        }
        /// <summary>
        /// The label write is queued on the main thread so it also works when the change arrives
        /// from a Realm notification.
        /// </summary>
        private static void TitleSelectedPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (DockingStationAudioControl)bindable;
            control.TitleSelected = newValue.ToString();
            MainThread.BeginInvokeOnMainThread(() =>
            {
                control.lblTitle.Text = newValue.ToString();
            });
        }

        public static readonly BindableProperty DescriptionSelectedProperty = BindableProperty.Create("DescriptionSelected", typeof(FormattedString), typeof(DockingStationAudioControl), null, BindingMode.TwoWay, null, DescriptionSelectedPropertyChanged);
        public FormattedString DescriptionSelected
        {
            get { return (FormattedString)GetValue(DescriptionSelectedProperty); }
            set { SetValue(DescriptionSelectedProperty, value); }
        }
        /// <summary>
        /// Only a FormattedString updates the label; any other new value leaves the label as it
        /// was.
        /// </summary>
        private static void DescriptionSelectedPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (DockingStationAudioControl)bindable;
            if (newValue is FormattedString formattedString)
            {
                control.DescriptionSelected = formattedString;
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    control.lblCategoryActive.FormattedText = formattedString;
                });
            }
        }
        public IconWidgetViewModel CasualCommandIconViewModel
        {
            get => _casualCommandIconViewModel;
            set => SetProperty(ref _casualCommandIconViewModel, value);
        }
        #endregion

        #region Event Methods
        /// <summary>
        /// The setter attaches a handler only while ChooseButton has none, so any later assignment
        /// is ignored rather than replacing or adding to the first.
        /// </summary>
        public EventHandler<EventArgsButtonClicked> ChooseButtonClicked
        {
            get => ChooseButton.Clicked;
            set
            {
                if (ChooseButton.Clicked == null)
                {
                    ChooseButton.Clicked += value;
                }
            }
        }
        #endregion

        public DockingStationAudioControl(string audioUid)
        {
            // Must run first, because UpdateTitle and the button wiring use elements created by
            // the XAML.
            InitializeComponent();
            var uid = audioUid;

            _realmInstance = ByMeRealmProvider.GetRealm();
            _audioSf = CommonCommandAudio.GetAudioSf(_realmInstance, uid);
            // The query is filtered to the same uid as _audioSf, so DockingStationCallback fires
            // only for changes to the records that share that uid.
            _dockingStationSubscription = Queries.GetAudio(_realmInstance)
                .Where(sf => sf.Uid == uid)
                .SubscribeForNotifications(DockingStationCallback);

            InizializeCommandsAndLabels();
        }

        private void InizializeCommandsAndLabels()
        {
            UpdateTitle();
            CasualCommandIconViewModel = new IconWidgetViewModel
            {
                Title = AppResources.AudioCasualTitle,
                SvgName = "SS_Audio_Shuffle",
                IsTrasparent = false,
                IsFilled = true,
                Shape = IconWidgetShape.Circle,
                Enabled = true,
                TopTitleColor = SkiaSharp.SKColors.White
            };
            // Each button sends a command element type plus a value; repeat always sends "All", so
            // this control cannot pick another repeat mode.
            PrevButton.Clicked = (sender, e) => CommonCommandAudio.ExecuteCommandActionButton(_audioSf, "SFE_Cmd_SkipBackward", "SkipBackward");
            NextButton.Clicked = (sender, e) => CommonCommandAudio.ExecuteCommandActionButton(_audioSf, "SFE_Cmd_SkipForward", "SkipForward");
            PlayButton.Clicked = (sender, e) => CommonCommandAudio.ExecuteCommandActionButton(_audioSf, "SFE_Cmd_Play", "Play");
            RepeatButton.Clicked = (sender, e) => CommonCommandAudio.ExecuteCommandActionButton(_audioSf, "SFE_Cmd_Repeat", "All");
        }

        /// <summary>
        /// Rebuilds both labels from the PBTrack and PBAlbum states. For an album state "Hits", the
        /// description becomes a light-gray category caption, a line break, then "Hits" in yellow.
        /// A missing state yields an empty string, so the caption still shows.
        /// </summary>
        private void UpdateTitle()
        {
            var title = _audioSf?.States
                .FirstOrDefault(x => "SFE_State_PBTrack".Equals(x.Sfetype))?.Value ?? "";
            var description = _audioSf?.States
                .FirstOrDefault(x => "SFE_State_PBAlbum".Equals(x.Sfetype))?.Value ?? "";

            TitleSelected = title;
            var formattedString = new FormattedString();
            formattedString.Spans.Add(new Span
            {
                Text = AppResources.AudioActiveCategory,
                TextColor = UIHelper.LightGray
            }); ;
            formattedString.Spans.Add(new Span
            {
                Text = Environment.NewLine
            });
            formattedString.Spans.Add(new Span
            {
                Text = description,
                TextColor = UIHelper.Yellow
            }); ;
            DescriptionSelected = formattedString;
        }

        /// <summary>
        /// The subscription is disposed before the Realm it was registered on.
        /// </summary>
        public override void Dispose()
        {
            CasualButton.TryDispose();
            _casualCommandIconViewModel = null;
            _dockingStationSubscription.TryDispose();
            _realmInstance?.TryDispose();
        }

        #region Realm Notificaton
        private void DockingStationCallback(IRealmCollection<SystemFunctionData> sender, ChangeSet changes, Exception error)
        {
            // Errors reported by Realm are silently skipped, leaving the labels unchanged.
            if (error == null)
            {
                // Only refreshes when a record in the filtered results has the docking-station
                // subsystem type; other changes are ignored.
                var isValid = sender.Any(x => x.Sstype == "SS_Audio_DockingStation");
                if (isValid)
                {
                    UpdateTitle();
                }
            }
        }
        #endregion

        #region INotifyPropertyChanged
        protected void SetProperty<T>(ref T backingStore, T value, Action onChanged = null,
            [CallerMemberName] string propertyName = "")
        {
            // Equal values return early, so neither onChanged nor PropertyChanged runs; otherwise
            // onChanged runs before listeners are notified.
            if (EqualityComparer<T>.Default.Equals(backingStore, value))
                return;

            backingStore = value;
            onChanged?.Invoke();
            OnPropertyChanged(propertyName);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
