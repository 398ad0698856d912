/*
 * Lets the user edit the time-slice programming of a day pie for one temperature modality. The
 * constructor installs a clima slice-add strategy on the pie, builds and binds the view model,
 * wires the accept and close commands, and writes the title. At runtime, knob moves on
 * ProgrammingGauge show the moved slice's start and end in the view model. Colour buttons paint
 * the selected area, and plus or minus buttons shift interval edges by Delta through the slider
 * button handler. Accept raises OnNewProgrammingConfirmed with the pie's intervals, then removes
 * and disposes the page; close only removes and disposes it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using System.Windows.Input;
using Widgets.PopUps;
using Widgets.CommonLandscapeView.LogicPrograms.Personalizza.EditPrograms.WeeklyProgramming;
using Widgets.ViewModels;
using Widgets.CustomButton;
using Widgets.ClimaGauge.AddSliceStrategy;
using Widgets.SimpleSlider;
using static ByMeLib.Constants;
using ByMeLib.DataModel;
using ByMeLib.Enum;
using ByMeLib.Helper;
using ByMeLib.Resx;
using ByMeLib.ExtensionsAndUtils;
using ClimaGauge;
using ByMeLib.NavigationManager;
using Comm.Common;
using Widgets.ClimaGauge;

namespace Widgets.CommonLandscapeView.Clima.Personalizza.Popups.Thermostats
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EditClimaDailyProgrammingPortraitPage : ByMeContentPage
    {

        #region Constants

        /// <summary>
        /// Step handed to the gauge's AddDeltaTo...Interval calls on each handled tap of an
        /// interval plus or minus button.
        /// </summary>
        private const int Delta = 20;

        #endregion

        #region Fields

        private EditProgrammingPageVm _viewModel;
        private readonly string _uid;
        private readonly TemperatureModality _modality;
        private readonly SliderButtonHandler _sliderButtonHandler;
        private readonly DayPie _pie;

        #endregion

        #region Events

        /// <summary>
        /// Raised only by AcceptCommand, carrying the result of _pie.ToTimeIntervals(), just before
        /// the page removes itself.
        /// </summary>
        public event EventHandler<List<DayTimeIntervals>> OnNewProgrammingConfirmed;

        #endregion

        #region Constructors

        /// <summary>
        /// The order matters: InitViewModel must run before InitCmds and PopulateTitle, because
        /// both write to _viewModel.
        /// </summary>
        public EditClimaDailyProgrammingPortraitPage(string uid, DayPie pie, TemperatureModality modality)
        {
            InitializeComponent();
            _pie = pie;
            _pie.AddSliceStrategy = new ClimaSliceAddStrategy();
            _uid = uid;
            _modality = modality;
            InitViewModel();
            InitCmds();
            PopulateTitle();
            NavigationPage.SetHasNavigationBar(this, false);
            _sliderButtonHandler = new SliderButtonHandler();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Builds the top-bar title from the pie's days grouped into runs of contiguous days. For
        /// example, Mon and Wed form two single-day groups, so the default " and " joiner and the
        /// floating "and" are kept. Mon–Wed plus Fri–Sat gives two multi-day groups, so the compact
        /// ", " joiner and "-" range separator are used instead.
        /// </summary>
        private void PopulateTitle()
        {
            List<List<DayOfTheWeek>> gr = _pie.Days.GetGroupsOfContiguousDay();

            int numGroupWithRange = gr.FindAll(l => l.Count > 1).Count;

            string and = $" {AppResources.And} ";
            bool floatingAnd = true;
            string to = AppResources.To;

            if (gr.Count > 2 || numGroupWithRange > 1)
            {
                and = ", ";
                floatingAnd = false;
                to = "-";
            }

            string title = AppResources.EditProgrammingTitle;
            string of = string.Empty;

            // A last group longer than two days gets the From prefix.
            if (gr.LastOrDefault()?.Count > 2)
            {
                of = AppResources.From;
            }



            // This branch can override the From prefix: when some group is a range, the days are
            // not all weekdays, and the first group has more than two days, both the title text
            // and the prefix (Of) switch.
            if (numGroupWithRange > 0 && !_pie.Days.ToList().AreAllWeekDays())
            {
                if (gr.FirstOrDefault()?.Count > 2)
                {
                    title = AppResources.EditProgrammingTitleContiguosDay;
                    of = AppResources.Of;
                }
            }

            string formattedTitleAccent = _pie.Days.GetFormattedDays(true, and, floatingAnd, to, of);


            // The plain title is drawn in white and the formatted day list in the accent yellow.
            _viewModel.TopBarFormattedCenteredText = new List<(string, Color)>() {
                    (title, Color.White),
                    (formattedTitleAccent, UIHelper.Yellow)};
        }


        /// <summary>
        /// Clicked handlers are attached here and detached in OnDisappearing, so a page that
        /// reappears does not get a second handler.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            AcceptButton.Clicked += OnAcceptButtonClicked;
            CloseButton.Clicked += OnCloseButtonClicked;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            AcceptButton.Clicked -= OnAcceptButtonClicked;
            CloseButton.Clicked -= OnCloseButtonClicked;
        }

        private void InitViewModel()
        {
            // The text padding is derived from the device height, so it scales with the screen.
            _viewModel = new EditProgrammingPageVm(_pie, _uid, _modality)
            {
                TextPadding = 0.0187 * UIMeasure.DeviceHeight
            };
            BindingContext = _viewModel;
        }

        private void InitCmds()
        {
            _viewModel.AcceptCommand = new Command(_ =>
            {
                if (_pie == null)
                {
                    ErrorPopup();
                    return;
                }
                OnNewProgrammingConfirmed?.Invoke(this, _pie.ToTimeIntervals());
                Navigation.RemovePage(this);
                Dispose();
            });

            _viewModel.CloseCommand = new Command(_ =>
            {
                Navigation.RemovePage(this);
                Dispose();
            });
            // The top bar's left and right buttons reuse the same commands as the close and accept
            // buttons.
            _viewModel.LeftButtonTopBarTapped = _viewModel.CloseCommand;
            _viewModel.RightButtonTopBarTapped = _viewModel.AcceptCommand;
        }

        private void OnAcceptButtonClicked(object o, EventArgsButtonClicked e)
        {
            _viewModel.AcceptCommand.Execute(null);
        }

        private void OnCloseButtonClicked(object o, EventArgsButtonClicked e)
        {
            _viewModel.CloseCommand.Execute(null);
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            // Sizes are passed to the view model only once, on the first allocation with positive
            // width and height; IsSizeSetted blocks later calls.
            if (width > 0 && height > 0 && !_viewModel.IsSizeSetted)
            {
                _viewModel.SetSize(width, height);
            }
        }


        /// <summary>
        /// While a knob is dragged, shows the formatted start and end of the slice being moved and
        /// enables the interval editing controls.
        /// </summary>
        private void ProgrammingGauge_OnKnobMove(object sender, KnobArgs e)
        {
            SliceInTime sito = e.Slice.SliceInTime;
            string formattedStartTime = sito.GetFormattedStartTime();
            string formattedEndTime = sito.GetFormattedEndTime();

            _viewModel.StartInterval = formattedStartTime;
            _viewModel.EndInterval = formattedEndTime;

            _viewModel.AllowModifications(true);
        }

        /// <summary>
        /// Applies the tapped button's icon background colour to the gauge's selected area. It then
        /// clears the shown interval, disables interval editing and makes the accept button
        /// visible.
        /// </summary>
        private void CircularButton_OnTapped(object sender, EventArgsButtonClicked e)
        {
            var button = sender as CircularButton;
            if (button != null)
            {
                var col = button.IconBackgroundColor;
                ProgrammingGauge.AssignColorToSelectedArea(col);

                _viewModel.ResetInterval();
                _viewModel.AllowModifications(false);
                _viewModel.AcceptButtonVisible = true;

            }
        }

        /// <summary>
        /// Clears the gauge selection and returns the interval display and editing controls to
        /// their idle state.
        /// </summary>
        private void ResetKnobButton_OnTapped(object sender, EventArgsButtonClicked e)
        {
            ProgrammingGauge.ResetState();
            _viewModel.ResetInterval();
            _viewModel.AllowModifications(false);
        }

        /// <summary>
        /// The Minus handler passes +Delta to the first interval, while the Plus handler below
        /// passes -Delta; the end-interval handlers follow the same sign pattern.
        /// </summary>
        private void StartIntervalMinus_OnTapped(object sender, EventArgsButtonClicked e)
        {
            _sliderButtonHandler.HandleTap(e.TouchAction, () =>
            {
                ProgrammingGauge.AddDeltaToFirstInterval(Delta);
            }, true);
        }

        private void StartIntervalPlus_OnTapped(object sender, EventArgsButtonClicked e)
        {
            _sliderButtonHandler.HandleTap(e.TouchAction, () =>
            {
                ProgrammingGauge.AddDeltaToFirstInterval(-Delta);
            }, true);
        }

        private void EndIntervalMinus_OnTapped(object sender, EventArgsButtonClicked e)
        {
            _sliderButtonHandler.HandleTap(e.TouchAction, () =>
            {
                ProgrammingGauge.AddDeltaToSecondInterval(Delta);
            }, true);
        }

        private void EndIntervalPlus_OnTapped(object sender, EventArgsButtonClicked e)
        {
            _sliderButtonHandler.HandleTap(e.TouchAction, () =>
            {
                ProgrammingGauge.AddDeltaToSecondInterval(-Delta);
            }, true);
        }

        /// <summary>
        /// Shows a fault popup when there is no pie to confirm. Its error command removes the first
        /// ConfirmationPopUp found on the navigation stack. Its accept command pops to the root
        /// page and traces any exception. All navigation is marshalled onto the main thread.
        /// </summary>
        private void ErrorPopup()
        {

            var acceptErrorCommand = new Command(() =>
            {
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    Page confirmationPopup = Navigation.NavigationStack?.FirstOrDefault(p => p is ConfirmationPopUp);
                    if (confirmationPopup != null)
                    {
                        Navigation.RemovePage(confirmationPopup);
                    }
                });
            });


            var acceptButtonCommand = new Command(() =>
            {
                MainThread.BeginInvokeOnMainThread(async () =>
                {
                    try
                    {
                        await NavigationManager.PopToRootAsync().ConfigureAwait(false);
                    }
                    catch (Exception e)
                    {
                        e.TraceException();
                    }
                });
            });
            var confirmationPopUp = new ConfirmationPopUp(acceptErrorCommand, acceptButtonCommand, false)
            {
                IsBlurredBackground = true,
                IsBlurredBgCached = false,
                PopUpTitle = AppResources.NotificationType_Fault,
                PopUpText = AppResources.DayListNullError,
                AcceptButtonVisible = true
            };

            MainThread.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    // TryPushAsync is not awaited, so this catch only traces exceptions thrown
                    // synchronously by the call.
                    Navigation.TryPushAsync(confirmationPopUp);
                }
                catch (Exception e)
                {
                    e.TraceException();
                }
            });
        }

        /// <summary>
        /// Called by both commands right after RemovePage; it releases the view model and the
        /// slider button handler.
        /// </summary>
        public override void Dispose()
        {
            _viewModel.TryDispose();
            _sliderButtonHandler.TryDispose();
        }

        #endregion
    }
}
