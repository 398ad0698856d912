/*
 * Shows the mobile detail page of one audio item, identified by its uid. It builds three round
 * command icons (on/off, sleep, source) and sets the volume slider and icon colours from the
 * states in the view model's AudioSf. It refreshes them each time the Realm change callback fires.
 * The constructor must run InitViewModel before AddCommand, because AddCommand reads ViewModel.
 * Slider moves reach the view model only while the page is shown. Closing or pressing back
 * disposes the view model and removes the page.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading.Tasks;
using ByMeLib;
using static ByMeLib.Constants;
using ByMeLib.DataModel;
using ByMeLib.Helper;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Resx;
using Comm.Common;
using Realms;
using SkiaSharp;
using Widgets.IconWidget;
using Widgets.IconWidget.ViewModels;
using Widgets.SimpleSlider;
using Widgets.TopBar;
using SkiaSharp.Views.Forms;
using Widgets.CustomButton;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Widgets.CommonLandscapeView.Audio
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [SuppressMessage("ReSharper", "HeapView.ObjectAllocation.Evident")]
    public partial class AudioMobileDetails : AudioDetailsBase
    {
        private const int TimeOutBeforeDoAction = 1;
        /// <summary>
        /// Yellow background for an icon whose state is on. _inactiveColor is the grey used
        /// otherwise and as the source icon's fixed background.
        /// </summary>
        private readonly SKColor _activeColor;

        private readonly SKColor _inactiveColor;

        private IconWidgetView _sleepCommandIcon;
        private IconWidgetViewModel _sleepCommandIconViewModel;
        private IconWidgetView _onOffCommandIcon;
        private IconWidgetViewModel _onOffCommandIconViewModel;
        private IconWidgetView _sourceCommandIcon;
        private IconWidgetViewModel _sourceCommandIconViewModel;

        public AudioMobileDetails(string uid, bool isScenario) : base(isScenario)
        {
            // Both colours are fixed before AddCommand runs, since it reads _inactiveColor for the
            // source icon.
            _activeColor = UIHelper.Yellow.ToSKColor();
            _inactiveColor = UIHelper.IconGrayBackground.ToSKColor();
            InitializeComponent();
            Uid = uid;
            
            NavigationPage.SetHasNavigationBar(this, false);
            
            // AddCommand below reads ViewModel.AudioSf and ActiveStatus, so the view model has to
            // exist first.
            InitViewModel();


            // This hides the controls only at start. VisibilityCommand keeps the last and center
            // stacks hidden in scenario mode, but it shows CustomControl again whenever the
            // commands become visible.
            if (isScenario)
            {
                CustomControl.IsVisible = false;
                lastCommand.IsVisible = false;
                centerCommand.IsVisible = false;
            }

            AddCommand();
        }

        protected override void Close()
        {
            ViewModel?.Dispose();
            Navigation.RemovePage(this);
        }

        private void VisibilityCommand(bool commandVisible)
        {
            // In scenario mode, with commandVisible true, the last and center stacks stay hidden
            // while the slider column and custom control are shown. With commandVisible false, all
            // four are hidden.
            lastCommand.IsVisible = !IsScenario & commandVisible;
            centerCommand.IsVisible = !IsScenario & commandVisible;
            SliderColumn.IsVisible = commandVisible;
            CustomControl.IsVisible = commandVisible;
        }


        private void AddCommand()
        {

            // Onoff command
            _onOffCommandIconViewModel = new IconWidgetViewModel(null, false, false)
            {
                Title = AppResources.IconCommandOnOff,
                SvgName = "SFE_Cmd_HVACModeOFF",
                IsTrasparent = false,
                IsFilled = true,
                Shape = IconWidgetShape.Circle,
                Enabled = true,
                TopTitleColor = SKColors.White
            };
            // A tap only asks the view model to switch. The icon's colours change later, when the
            // callback reports a new SFE_State_OnOff.
            _onOffCommandIcon = new IconWidgetView
            {
                ViewModel = _onOffCommandIconViewModel,
                TapCmd = new Command(sender => ViewModel.OnOffCommandIconTapped(sender, null))
            };
            firstCommand.Children.Add(_onOffCommandIcon);

            // Sleep command
            _sleepCommandIconViewModel = new IconWidgetViewModel(null,false,false)
            {
                Title = AppResources.SleepText,
                SvgName = "SFE_Cmd_HVACModeAUTO",
                IsTrasparent = false,
                IsFilled = true,
                Shape = IconWidgetShape.Circle,
                Enabled = true,
                TopTitleColor = SKColors.White
            };
            // Opens the sleep timer for this item. It does the same work as
            // SleepCommandIconTapped.
            _sleepCommandIcon = new IconWidgetView
            {
                ViewModel = _sleepCommandIconViewModel,
                TapCmd = new Command(async s => { await Navigation.TryPushAsync(new SleepTimerPage(ViewModel.Uid)); } )
            };
            centerCommand.Children.Add(_sleepCommandIcon);

            // Source command
            _sourceCommandIconViewModel = new IconWidgetViewModel(null,false,false)
            {
                Title = AppResources.ChangeSourceTitle,
                SvgName = "SS_Energy_Load_Energy_Reorder",
                IsTrasparent = false,
                IsFilled = true,
                Shape = IconWidgetShape.Circle,
                Enabled = true,
                TopTitleColor = SKColors.White,
                SvgColor = SKColors.White,
                BackgroundColor = _inactiveColor
            };
            _sourceCommandIcon = new IconWidgetView
            {
                ViewModel = _sourceCommandIconViewModel
            };
            // The source icon's background stays _inactiveColor; nothing here recolours it.
            _sourceCommandIcon.TapCmd = new Command(s => { SelectSourceButtonTapped(s, null); });
            lastCommand.Children.Add(_sourceCommandIcon);


            // Slider da aggiornare
            var stateVolume = ViewModel.AudioSf?.States?.FirstOrDefault(sf => sf.Sfetype == "SFE_State_Volume")?.Value;
            // The first fill reads volume and sleep but not on/off. Visibility comes from
            // ActiveStatus instead, and the on/off icon first gets its colours in AudioCallback.
            UpdateSliderWidget(stateVolume);

            var stateSleep = ViewModel.AudioSf?.States?.FirstOrDefault(sf => sf.Sfetype == "SFE_State_Sleep")?.Value;
            var stateSleepSetting = ViewModel.AudioSf?.States?.FirstOrDefault(sf => sf.Sfetype == "SFE_State_SleepSetting")?.Value;
            UpdateSleepState(stateSleep, stateSleepSetting);

            VisibilityCommand(ViewModel.ActiveStatus == ItemsState.Active);

            UpdateSource();
        }

        private void UpdateSource()
        {
            // Passes the stored SFE_State_CurrentSource value, which may be null, to the view
            // model's source-selection handler with a null sender.
            var valueSource = ViewModel.AudioSf?.States
                .FirstOrDefault(state => "SFE_State_CurrentSource".Equals(state.Sfetype))?.Value;
            
            ViewModel.SourcePage_SourceSelected(null, valueSource);
        }


        protected override void OnAppearing()
        {
            base.OnAppearing();
            // The handler is attached here and removed in OnDisappearing. Pushing the sleep or
            // source page and coming back therefore leaves exactly one subscription.
            Slider.ValueChanged += ViewModel.Slider_ValueChanged;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            Slider.ValueChanged -= ViewModel.Slider_ValueChanged;
        }

        protected override bool OnBackButtonPressed()
        {
            // Disposes the view model and removes the page, which is the back's whole work: the base
            // handler, with the page gone, would take the back on to the activity and close the app.
            Close();
            return true;
        }

        /// <summary>
        /// cambio size pagina aggiorno i valori nel viewmodel per la gestione delle slide graficamente
        /// </summary>
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            // Skips layout passes where the size is not yet known. Xamarin.Forms reports -1 before
            // the first layout.
            if (Width > 0 && Height > 0)
            {
                ViewModel.SetSize(Width, Height);
            }
        }
        

        /// <summary>
        /// Runs on each Realm change notification and does nothing when error is set. It reloads
        /// AudioSf, then updates on/off (which also sets command visibility), the volume, sleep and
        /// source.
        /// </summary>
        protected override void AudioCallback(IRealmCollection<SystemFunctionData> sender, ChangeSet changes, Exception error)
        {
            if (error == null)
            {
                try
                {
                    ViewModel.GetAudioSf();


                    var stateOnOff = ViewModel.AudioSf?.States?
                        .FirstOrDefault(sf => sf.Sfetype == "SFE_State_OnOff")
                        ?.Value;
                    UpdateOnOffState(stateOnOff);


                    var stateVolume = ViewModel.AudioSf?.States?.FirstOrDefault(sf => sf.Sfetype == "SFE_State_Volume")?.Value;
                    UpdateSliderWidget(stateVolume);


                    var stateSleep = ViewModel.AudioSf?.States?.FirstOrDefault(sf => sf.Sfetype == "SFE_State_Sleep")?.Value;
                    var stateSleepSetting = ViewModel.AudioSf?.States?.FirstOrDefault(sf => sf.Sfetype == "SFE_State_SleepSetting")?.Value;
                    UpdateSleepState(stateSleep, stateSleepSetting);

                    UpdateSource();
                }
                catch (Exception e)
                {
                    // An exception, such as a volume that does not parse as an integer, is traced
                    // here. The updates after the failing one are skipped for this notification.
                    Utils.TraceException(e);
                }


            }

        }

        private void UpdateSleepState(string sleep, string sleepSetting)
        {
            // For example, "Sleep" with setting "30" colours the icon as active and sets TopTitle
            // to "30" plus the short minutes unit. A blank setting keeps the previous TopTitle.
            // Any other sleep value resets the colours and clears the title.
            if (sleep == "Sleep")
            {
                _sleepCommandIconViewModel.SvgColor = SKColors.Black;
                _sleepCommandIconViewModel.BackgroundColor = _activeColor;

                if (!string.IsNullOrWhiteSpace(sleepSetting))
                {
                    _sleepCommandIconViewModel.TopTitle = $"{sleepSetting} {AppResources.ShortMinutesUnitMeasure}";
                }
            }
            else
            {
                _sleepCommandIconViewModel.SvgColor = SKColors.White;
                _sleepCommandIconViewModel.BackgroundColor = _inactiveColor;
                _sleepCommandIconViewModel.TopTitle = null;
            }

            // Forces the Skia icon to redraw with the new colours.
            _sleepCommandIcon.InvalidateSurface();
        }

        private void UpdateOnOffState(string onOffLight)
        {
            // The comparison is exact and case-sensitive. Only "On" counts as active, and any
            // other value also hides the commands through VisibilityCommand.
            if (onOffLight.Equals("On"))
            {
                _onOffCommandIconViewModel.SvgColor = SKColors.Black;
                _onOffCommandIconViewModel.BackgroundColor = _activeColor;
            }
            else
            {
                _onOffCommandIconViewModel.SvgColor = SKColors.White;
                _onOffCommandIconViewModel.BackgroundColor = _inactiveColor;
            }

            _onOffCommandIcon.InvalidateSurface();

            VisibilityCommand(onOffLight.Equals("On"));
        }

        private void UpdateSliderWidget(string valueExt = null)
        {
            // Null, empty and "Unknown" leave the slider at its previous value. "35" sets it to 35
            // and redraws it.
            if (!string.IsNullOrEmpty(valueExt)
                && !valueExt.Equals("Unknown"))
            {
                Slider.SetValue(Int32.Parse(valueExt));
                Slider.InvalidateSurface();
            }
        }

        private async void SelectSourceButtonTapped(object sender, EventArgsButtonClicked e)
        {
            // Opens source selection for this audio item's Uid.
            var selectSourcePage = new SelectSourcePage(ViewModel.Uid);

            await this.Navigation.TryPushAsync(selectSourcePage);
        }

        private async void SleepCommandIconTapped(object sender, EventArgsButtonClicked e)
        {
            // Pushes the same sleep timer page as the sleep icon's own tap command.
            await Navigation.TryPushAsync(new SleepTimerPage(ViewModel.Uid));
        }

        protected override async void SelectMusicEventHandler(object sender, EventArgs e)
        {
            // Opens the music chooser only when the view model has a current source. The page is
            // keyed by that source's Uid, not by this item's.
            var src = ViewModel.GetCurrentAudioSource();
            if (src != null)
            {
                await Navigation.TryPushAsync(new ChooseMusicPage(src.Uid)).ConfigureAwait(false);
            }
        }

        protected override async void ModifyRadioEventHandler(object sender, int e)
        {
            // The int argument is not used. This opens the frequency editor for the current
            // source, if there is one.
            var src = ViewModel.GetCurrentAudioSource();
            if (src != null)
            {
                await Navigation.TryPushAsync(new EditMemorizedFrequencyPagePortrait(src.Uid)).ConfigureAwait(false);
            }
            
        }
    }
}
