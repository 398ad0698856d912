/*
 * Shows a page for choosing the call ringtone of one ringtone association and saves the choice.
 * The constructor reads the stored settings row for that association from Realm. It then builds
 * the list in three parts: the bundled ringtones, the external files already stored for the
 * association, and any SD card files whose names are not yet listed. The stored ringtone is
 * preselected. Tapping an item plays a preview; accepting stops playback and saves; closing raises
 * DeleteClicked without saving. While the page is visible, media events from the audio player
 * rebuild the list on the main thread, and Dispose releases the Realm opened in the constructor.
 */
using ByMeLib;
using ByMeLib.Database;
using ByMeLib.DataModel;
using ByMeLib.ExtensionsAndUtils;
using Widgets.CommonLandscapeView.VideoentryphoneOptions.Utils;
using Widgets.CustomListView;
using Widgets.OptionsListTemplate.ItemControls;
using Realms;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Device = Xamarin.Forms.Device;
using Widgets.ViewModels;
using ByMeLib.Resx;

namespace Widgets.CommonLandscapeView.VideoentryphoneOptions.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectRingtonesView : ByMeContentPage
    {
        #region Public Events

        public event EventHandler DeleteClicked;
        public event EventHandler ConfermationCliked;

        #endregion Public Events

        #region Private Properties

        /// <summary>
        /// InitList replaces this collection on every rebuild and hands the new instance to
        /// Template.CollectionList.
        /// </summary>
        private ObservableCollection<IItemControl> _ringtonesPathList = new ObservableCollection<IItemControl>();
        private readonly IAudioPlayer _audioPlayer = DependencyService.Get<IAudioPlayer>();
        private readonly Realm _realm;
        /// <summary>
        /// Each entry becomes the asset path "Ringtones/&lt;entry&gt;.mp3", and its display name is
        /// looked up in Constants.RingtoneNames under the same key.
        /// </summary>
        private readonly List<string> _ringtonesList = new List<string>(){ "AnalogueDream",
                                                        "BeepContinuous",
                                                        "BeepInSpace",
                                                        "ClassicTwist",
                                                        "ElectroSwift",
                                                        "MetalGift",
                                                        "NatureCalls",
                                                        "OrientExpress",
                                                        "SimpleStep",
                                                        "SlowMood",
                                                        "SomeoneOutThere",
                                                        "StylishAttitude",
                                                        "SweetBells"};
        /// <summary>
        /// This is the row whose SettingKey equals the association, or null when none is stored. It
        /// is read only once, in the constructor.
        /// </summary>
        private readonly RingtonesSettings _currentRingtoneSettings;
        private RingtonesControl _selectedRingtones;
        private RingtonesSettings.RingtoneAssociation Association { get; set; }
        private readonly BaseViewModel _model;

        #endregion Private Properties

        #region Constructor

        public SelectRingtonesView(RingtonesSettings.RingtoneAssociation association)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            // This Realm stays open for the page's lifetime and is released only in Dispose.
            _realm = ByMeRealmProvider.GetRealm();
            Association = association;
            _model = new BaseViewModel();
            BindingContext = _model;
            SetTemplate();
            // Find returns null when no row matches, so InitList, SetNewRingtone and the accept
            // path all null-check this field.
            _currentRingtoneSettings = _realm.GetRingtonesSettings().ToList()
                                                                  .Find(x => x.SettingKey == (int)association);
            InitList();
        }
        #endregion Constructor
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            // IsSizeSetted limits this to the first call that reports positive dimensions; later
            // layout passes leave the stored size unchanged.
            if (Width > 0 && Height > 0 && !_model.IsSizeSetted)
            {
                _model.SetSize(Width, Height);
                Template.CollectionListWidth = Width;
            }
        }
        #region Protected Methods

        protected override void OnAppearing()
        {
            // Handlers are attached here and detached in OnDisappearing, so previews and list
            // rebuilds only react while the page is shown and are never subscribed twice.
            _audioPlayer.MediaEvent += OnMediaEvent;
            Template.ItemTappedEvent += SelectedItem;
            Template.OnAppearing();
            base.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            _audioPlayer.MediaEvent -= OnMediaEvent;
            Template.ItemTappedEvent -= SelectedItem;
            Template.OnDisappearing();
            base.OnDisappearing();
        }

        #endregion Protected Methods

        #region Private Methods

        private void SetTemplate()
        {
            Template.Title = new List<(string, Color)>{( AppResources.SelectCallRingtonesTitle, Color.White)};
            Template.AcceptCommand = new Command(() =>
            {
                // Stopping the preview before saving keeps it from playing after the page is
                // popped.
                _audioPlayer.StopRingtones();
                SetNewRingtone();
            });
            // Closing writes no settings; only the accept command reaches SetNewRingtone.
            Template.CloseCommand = new Command(() =>
            {
                DeleteClicked?.Invoke(this, EventArgs.Empty);
                _audioPlayer.StopRingtones();
                Navigation.PopAsync();
                this.Dispose();
            });
        }

        private void SetNewRingtone()
        {
            _selectedRingtones = Template.ItemSelected as RingtonesControl;
            // When nothing is selected, null differs from the stored path, so confirming still
            // goes on to save. An association with no stored settings compares against null.
            if (_selectedRingtones?.Path != _currentRingtoneSettings?.CallRingtonesPath)
            {
                ConfermationCliked?.Invoke(this, EventArgs.Empty);
                // The previous external file is deleted only when no other association's row still
                // points at the same path. For example, if another row shares the path,
                // GetRefCount returns 1 and the file is kept.
                if (_currentRingtoneSettings != null && _audioPlayer.HasExternalSource(_currentRingtoneSettings) && GetRefCount() == 0)
                {
                    _audioPlayer.DeleteFile(_currentRingtoneSettings.CallRingtonesPath);
                }
                // On MTS devices only this association is written. Otherwise every
                // RingtoneAssociation value gets the same path and the current timeout, and for an
                // SD card selection SaveRingtonesFromSdCard runs once per enum value.
                if (Constants.UIMeasure.DeviceType.IsMts())
                {
                    var k = new RingtonesSettings
                    {
                        SettingKey = (int)Association,
                        CallRingtonesPath = _selectedRingtones?.IsFromSdCard ?? false ? _audioPlayer.SaveRingtonesFromSdCard(_selectedRingtones.Path) : _selectedRingtones?.Path,
                        TimeoutSec = _currentRingtoneSettings?.TimeoutSec ?? new RingtonesSettings().TimeoutSec,
                    };
                    DataManager.Instance.UpdateRingtonesSettings(k);
                    DependencyService.Get<IUserDefaultsDependencyService>()?.SetCustomRingtone(k);
                }
                else
                {
                    foreach (var item in Enum.GetValues(typeof(RingtonesSettings.RingtoneAssociation)))
                    {
                        var k = new RingtonesSettings
                        {
                            SettingKey = (int)item,
                            CallRingtonesPath = _selectedRingtones?.IsFromSdCard ?? false ? _audioPlayer.SaveRingtonesFromSdCard(_selectedRingtones.Path) : _selectedRingtones?.Path,
                            TimeoutSec = _currentRingtoneSettings?.TimeoutSec ?? new RingtonesSettings().TimeoutSec,
                        };
                        DataManager.Instance.UpdateRingtonesSettings(k);
                        DependencyService.Get<IUserDefaultsDependencyService>()?.SetCustomRingtone(k);
                    }
                }
            }

            // The page pops and disposes whether or not anything was saved.
            Navigation.PopAsync();
            this.Dispose();
        }

        /// <summary>
        /// GetRefCount counts the other settings rows whose path equals the current one, using a
        /// separately opened Realm. For example, with rows 0:P, 1:P and 2:Q and a current key of 0,
        /// the count is 1. It reads _currentRingtoneSettings without a null check, so callers check
        /// it first.
        /// </summary>
        private int GetRefCount()
        {
            var k = 0;
            var realm = ByMeRealmProvider.GetRealm();
            var extrnal = realm.GetRingtonesSettings().ToList()
                                .Where(x => _currentRingtoneSettings.SettingKey != x.SettingKey)
                                .ToList()
                                .Select(x => x.CallRingtonesPath);
            var path = _currentRingtoneSettings.CallRingtonesPath;
            foreach (var item in extrnal)
            {
                if (item == path)
                {
                    k++;
                }
            }
            realm.TryDispose();
            return k;

        }

        private void InitList()
        {
            _ringtonesPathList = new ObservableCollection<IItemControl>();
            foreach (var item in _ringtonesList)
            {
                Constants.RingtoneNames.TryGetValue(item, out var name);
                _ringtonesPathList.Add(new RingtonesControl(name, "Ringtones/" + item + ".mp3", false));
            }
            var realm = ByMeRealmProvider.GetRealm();
            var ringtons = realm.GetRingtonesSettings().ToList();
            // Only external files already saved for this association are listed here. Files stored
            // for other associations come back only through the SD card scan below.
            foreach (var item in ringtons.Where(x => x.SettingKey == (int)Association && _audioPlayer.HasExternalSource(x)))
            {
                var name = GetFileName(item.CallRingtonesPath);
                _ringtonesPathList.Add(new RingtonesControl(name, item.CallRingtonesPath, true));
            }
            realm.TryDispose();
            var sdCardMusics = _audioPlayer.GetPathOfExternalRingtones();
            foreach (var item in sdCardMusics)
            {
                var name = GetFileName(item);


                // SD files are skipped when their extension-less file name equals an existing
                // display name, which stops duplicates of entries added just above.
                if (_ringtonesPathList.All(x => x.Name != name))
                {
                    _ringtonesPathList.Add(new RingtonesControl(name, item, true));
                }
            }
            if (_currentRingtoneSettings != null)
            {
                // Spaces are removed from the display name before comparing it with the stored
                // file name. For example, an item named "Slow Mood" matches a stored path
                // ".../SlowMood.mp3".
                var ctrl = _ringtonesPathList.FirstOrDefault(element => element.Name.Replace(" ", "") == (GetFileName(_currentRingtoneSettings.CallRingtonesPath)));

                // When nothing matches, an entry is added only if the stored file name is a key in
                // RingtoneNames. Otherwise ItemSelected becomes null and no item is highlighted.
                if (ctrl == null)
                {
                    Constants.RingtoneNames.TryGetValue(
                    GetFileName(_currentRingtoneSettings.CallRingtonesPath),
                    out string name);
                    if (!string.IsNullOrEmpty(name))
                    {
                        ctrl = new RingtonesControl(name, _currentRingtoneSettings.CallRingtonesPath, false);
                        _ringtonesPathList.Add(ctrl);
                    }
                }

                Template.ItemSelected = ctrl;
            }

            Template.CollectionList = _ringtonesPathList;
        }

        private string GetFileName(string filePath)
        {
            // GetFileName keeps the text after the last '/' and before the first '.'. For example,
            // "Ringtones/SlowMood.mp3" gives "SlowMood", and "a/my.song.mp3" gives "my".
            return filePath.Split('/').LastOrDefault()?.Split('.').FirstOrDefault() ?? "";
        }

        private void OnMediaEvent(object sender, MediaArgs e)
        {
            // The event may arrive off the UI thread, so the rebuild is marshalled to the main
            // thread. The rebuild resets the highlighted item to the stored setting.
            MainThread.BeginInvokeOnMainThread(InitList);
        }

        private void SelectedItem(object sender, EventArgsViewCellClicked e)
        {
            // Bundled items play from app assets, and external items play as music from their file
            // path. SetNewRingtone reads Template.ItemSelected rather than this field.
            if (e.Tapped is RingtonesControl r)
            {
                if (!r.IsFromSdCard)
                {
                    _audioPlayer.PlayFromAssets(r.Path);
                }
                else
                {
                    _audioPlayer.Play(r.Path, OutputType.Music);
                }
                _selectedRingtones = r;
            }
        }

        /// <summary>
        /// Only the page's own Realm is released here; the Realms opened in GetRefCount and
        /// InitList are released inside those methods.
        /// </summary>
        public override void Dispose()
        {
            _realm.TryDispose();
        }
        #endregion Private Methods
    }
}
