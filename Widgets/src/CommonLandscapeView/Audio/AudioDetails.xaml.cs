/*
 * Shows and controls one audio device in a detail page. The constructor builds the view model,
 * hides the scenario-only parts and sets the title. AddCommand then creates the on/off and sleep
 * icons and fills them, the volume slider and the current source from the view model's state list.
 * AudioCallback repeats that filling each time the data collection reports a change without error.
 * The on/off state also decides whether the slider, the custom control and the command columns are
 * shown. Accept, close and back all go through Close, which disposes the view model and icons,
 * clears the icon containers and removes the page.
 */
using ByMeLib;
using static ByMeLib.Constants;
using ByMeLib.DataModel;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Helper;
using ByMeLib.Resx;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using System;
using System.Linq;
using Widgets.CustomButton;
using Widgets.IconWidget;
using Widgets.IconWidget.ViewModels;
using Widgets.SimpleSlider;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Widgets.CommonLandscapeView.Audio
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AudioDetails : AudioDetailsBase
    {
        /// <summary>
        /// Background colours for the command icons: the yellow one marks an active state and the
        /// grey one an inactive state. Both are set once in the constructor.
        /// </summary>
        private readonly SKColor _activeColor;
        private readonly SKColor _inactiveColor;
        /// <summary>
        /// The icons and their view models are kept as fields so the update methods can recolour
        /// and repaint them, and Close can dispose them.
        /// </summary>
        private IconWidgetView _sleepCommandIcon;
        private IconWidgetViewModel _sleepCommandIconViewModel;
        private IconWidgetView _onOffCommandIcon;
        private IconWidgetViewModel _onOffCommandIconViewModel;

        public AudioDetails(string uid, bool isScenario)
            : base(isScenario)
        {
            _activeColor = UIHelper.Yellow.ToSKColor();
            _inactiveColor = UIHelper.IconGrayBackground.ToSKColor();

            InitializeComponent();
            Uid = uid;

            NavigationPage.SetHasNavigationBar(this, false);

            InitViewModel();
            // In scenario mode the source controls are hidden. The accept button is shown and
            // wired only when the view model is also Mts.
            if (isScenario)
            {
                CustomControl.IsVisible = false;
                SourceTitle.IsVisible = false;
                SelectSourceButton.IsVisible = false;
                if (ViewModel.IsMts)
                {
                    AcceptButton.IsVisible = true;
                    AcceptButton.Clicked += OnAcceptButton;
                }
            }

            var title = ViewModel.Title;
            // Only a non-null title is wrapped, and only when the current language reads right to
            // left.
            if (title != null && Languages.CurrentLanguage.TextInfo.IsRightToLeft)
            {
                // InsertBefore: RIGHT-TO-LEFT EMBEDDING -- InsertAfter: POP DIRECTIONAL FORMATTING
                title = $"\u202B{title}\u202C";
            }

            // Mts pages show the title in their own label. Other pages use the top bar, whose
            // visibility mask differs only in its last character between scenario and normal mode.
            if (ViewModel.IsMts)
            {
                TitlePage.Text = title;
            }
            else
            {
                TopBar.Title = title;
                TitlePage.IsVisible = false;
                TopBar.VisibilityMask = isScenario ? "11001" : "11000";
                TopBar.SetInputTransparent(true);
            }

            // AddCommand reads ViewModel state, so it has to run after InitViewModel.
            AddCommand();

            PartialLine.Color = Colors.GetMainColor();
            Slider.IsAnimationEnabled = false;

            CloseButton.Clicked += OnCloseButton;
        }

        void OnAcceptButton(object s, EventArgs e)
        {
            InvokeAccept();
            Close();
            // Both handlers are removed after closing so a second tap does nothing. Removing a
            // handler that was never added, as with the accept button outside Mts scenarios, is a
            // no-op in C#.
            AcceptButton.Clicked -= OnAcceptButton;
            CloseButton.Clicked -= OnCloseButton;
        }

        void OnCloseButton(object s, EventArgs e)
        {
            InvokeClose();
            Close();
            AcceptButton.Clicked -= OnAcceptButton;
            CloseButton.Clicked -= OnCloseButton;
        }

        protected override void Close()
        {
            // The view model is disposed through a null-conditional call, and the icons through
            // TryDispose.
            ViewModel?.Dispose();
            _sleepCommandIcon.TryDispose();
            _onOffCommandIcon.TryDispose();

            firstCommand.Children.Clear();
            lastCommand.Children.Clear();

            Navigation.RemovePage(this);
        }

        private void VisibilityCommand(bool commandVisible)
        {
            // The sleep column is never shown in scenario mode. For example, IsScenario true and
            // commandVisible true gives false, while the centre column still shows.
            lastCommand.IsVisible = !IsScenario & commandVisible;
            centerCommand.IsVisible = commandVisible;

            SliderColumn.IsVisible = commandVisible;
            CustomControl.IsVisible = commandVisible;
        }

        private void AddCommand()
        {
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

            _onOffCommandIcon = new IconWidgetView
            {
                ViewModel = _onOffCommandIconViewModel,
                TapCmd = new Command(
                    sender =>
                    {
                        // Taps are forwarded to the view model with null event args.
                        ViewModel.OnOffCommandIconTapped(sender, null);
                    })
            };
            firstCommand.Children.Add(_onOffCommandIcon);

            _sleepCommandIconViewModel = new IconWidgetViewModel(null, false, false)
            {
                Title = AppResources.SleepText,
                SvgName = "SFE_Cmd_HVACModeAUTO",
                IsTrasparent = false,
                IsFilled = true,
                Shape = IconWidgetShape.Circle,
                Enabled = true,
                TopTitleColor = SKColors.White
            };

            _sleepCommandIcon = new IconWidgetView
            {
                ViewModel = _sleepCommandIconViewModel
            };
            // A tap on the sleep icon opens the sleep timer page for the same device Uid.
            _sleepCommandIcon.TapCmd = new Command(async () => await this.Navigation.TryPushAsync(new SleepTimerPage(ViewModel.Uid)));
            lastCommand.Children.Add(_sleepCommandIcon);

            // Each state is found by its Sfetype. When AudioSf, States or the matching entry is
            // missing the value is null, and the update methods then leave the slider unchanged
            // and show the icons as inactive.
            var volume =  ViewModel.AudioSf?.States?.FirstOrDefault(sf => sf.Sfetype == "SFE_State_Volume")?.Value;
            UpdateSliderWidget(volume);

            var onOff = ViewModel.AudioSf?.States?.FirstOrDefault(sf => sf.Sfetype == "SFE_State_OnOff")?.Value;
            UpdateOnOffState(onOff);

            var sleep = ViewModel.AudioSf?.States?.FirstOrDefault(sf => sf.Sfetype == "SFE_State_Sleep")?.Value;
            var sleepSetting = ViewModel.AudioSf?.States?.FirstOrDefault(sf => sf.Sfetype == "SFE_State_SleepSetting")?.Value;
            UpdateSleepState(sleep, sleepSetting);

            // This overrides the visibility just set by UpdateOnOffState. Right after
            // construction, ActiveStatus decides what is shown, and later callbacks go by the
            // on/off state.
            VisibilityCommand(ViewModel.ActiveStatus == ItemsState.Active);

            // Update Source
            UpdateSource();
        }

        private void UpdateSource()
        {
            var source = ViewModel.AudioSf?.States.FirstOrDefault(state => "SFE_State_CurrentSource".Equals(state.Sfetype))?.Value;
            // The current source value, which may be null, is passed with a null sender as if a
            // source had just been selected.
            ViewModel.SourcePage_SourceSelected(null, source);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Subscribing here and unsubscribing in OnDisappearing keeps the handlers attached
            // once at a time, even when the page reappears after a pushed page is popped.
            this.SelectSourceButton.Clicked += SelectSourceButtonTapped;
            this.Slider.ValueChanged += ViewModel.Slider_ValueChanged;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            this.SelectSourceButton.Clicked -= SelectSourceButtonTapped;
            this.Slider.ValueChanged -= ViewModel.Slider_ValueChanged;
        }

        protected override bool OnBackButtonPressed()
        {
            // Close removes this page, which is the back's whole work (the base handling would then
            // take the back on to the activity and close the app).
            Close();
            // Returning true marks the back press as handled.
            return true;
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            // On Android OnSizeAllocated change the Width to -1 value in ModalPage view.
            if (Width > 0 && Height > 0)
                this.ViewModel.SetSize(Width, Height);
        }

        protected override void AudioCallback(Realms.IRealmCollection<SystemFunctionData> sender, Realms.ChangeSet changes, Exception error)
        {
            // A callback carrying an error is ignored. Exceptions raised while refreshing are
            // traced instead of propagating out of the collection notification.
            if (error == null)
            {
                try
                {
                    // AudioSf is fetched again first, so the states read below are current.
                    ViewModel.GetAudioSf();
                    var onOff = ViewModel.AudioSf?.States?.FirstOrDefault(sf => sf.Sfetype == "SFE_State_OnOff")?.Value;
                    UpdateOnOffState(onOff);

                    var volume = ViewModel.AudioSf?.States?.FirstOrDefault(sf => sf.Sfetype == "SFE_State_Volume")?.Value;
                    UpdateSliderWidget(volume);

                    var sleep = ViewModel.AudioSf?.States?.FirstOrDefault(sf => sf.Sfetype == "SFE_State_Sleep")?.Value;
                    var sleepSetting = ViewModel.AudioSf?.States?.FirstOrDefault(sf => sf.Sfetype == "SFE_State_SleepSetting")?.Value;
                    UpdateSleepState(sleep, sleepSetting);

                    // Update Source
                    this.UpdateSource();
                }
                catch (Exception ex)
                {
                    Comm.Common.Utils.TraceException(ex, true);
                }
            }
        }

        /// <summary>
        /// Only the exact text "On" counts as active. Anything else, null included, paints the icon
        /// white on grey and hides the command columns.
        /// </summary>
        private void UpdateOnOffState(string onOffLight)
        {
            // CommandOnOff Active
            if (onOffLight == "On")
            {
                _onOffCommandIconViewModel.SvgColor = SKColors.Black;
                _onOffCommandIconViewModel.BackgroundColor = _activeColor;
            }

            // CommandOnOff Disable
            else
            {
                _onOffCommandIconViewModel.SvgColor = SKColors.White;
                _onOffCommandIconViewModel.BackgroundColor = _inactiveColor;
            }

            // The icon is repainted because its colours were changed in place.
            _onOffCommandIcon.InvalidateSurface();
            VisibilityCommand(onOffLight == "On");
        }

        private void UpdateSliderWidget(string valueExt = null)
        {
            // Impostazione dello slider value e impostazione comando
            if (!string.IsNullOrEmpty(valueExt) && !valueExt.Equals("Unknown"))
            {
                // The value is read as integer text, so "35" puts the slider at 35. Empty, null
                // and "Unknown" leave the slider where it was.
                Slider.SetValue(int.Parse(valueExt));
                Slider.UpdateSheetSlider();
            }
        }

        private void UpdateSleepState(string sleep, string sleepSetting)
        {
            // Only "Sleep" counts as active. A sleepSetting of "30" gives a top title of "30 "
            // followed by the short minutes unit. A blank setting keeps whatever top title was
            // there before.
            if (sleep == "Sleep")
            {
                _sleepCommandIconViewModel.SvgColor = SKColors.Black;
                _sleepCommandIconViewModel.BackgroundColor = _activeColor;

                if (!string.IsNullOrWhiteSpace(sleepSetting))
                {
                    _sleepCommandIconViewModel.TopTitle = sleepSetting + " " + AppResources.ShortMinutesUnitMeasure;
                }
            }
            else
            {
                _sleepCommandIconViewModel.SvgColor = SKColors.White;
                _sleepCommandIconViewModel.BackgroundColor = _inactiveColor;
                // Clearing the top title removes the minutes text once sleep ends.
                _sleepCommandIconViewModel.TopTitle = null;
            }

            _sleepCommandIcon.InvalidateSurface();
        }

        private async void SelectSourceButtonTapped(object sender, EventArgsButtonClicked e)
        {
            // Source selection opens a new page for this device's Uid.
            var modalPage = new SelectSourcePage(ViewModel.Uid);
            await this.Navigation.TryPushAsync(modalPage);
        }

        protected override async void SelectMusicEventHandler(object sender, EventArgs e)
        {
            var settingSf = this.ViewModel.GetCurrentAudioSource();
            // Music selection opens only when the view model reports a current audio source, and
            // it uses that source's Uid instead of the device's.
            if (settingSf != null)
            {
                await this.Navigation.TryPushAsync(new ChooseMusicPage(settingSf.Uid));
            }
        }

        protected override async void ModifyRadioEventHandler(object sender, int e)
        {
            // The same rule applies here: without a current audio source the tap does nothing.
            var settingSf = this.ViewModel.GetCurrentAudioSource();
            if (settingSf != null)
            {
                await this.Navigation.TryPushAsync(new EditMemorizedFrequencyPage(settingSf.Uid));
            }
        }
    }
}
