/*
 * Shows a confirmation page after a scenario is created or modified, with a coloured title that
 * names the scenario, and returns the app to the navigation root when the user closes it or after
 * five seconds. The constructor binds a new BaseViewModel, builds the close command, hands it to
 * the top bar, sets the title and then starts the auto-close timer. The close button, the top-bar
 * left button and the hardware back button all run the same close command, which also cancels the
 * timer. The timer's own action pops to root and cancels itself after its first tick.
 */
using System;
using System.Collections.Generic;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using ByMeLib;
using static ByMeLib.Constants;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Helper;
using ByMeLib.NavigationManager;
using ByMeLib.Resx;
using Comm.Common;
using Widgets.CustomButton;
using Widgets.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Widgets.CommonLandscapeView.SceneryWizardLandscape.Phases.View
{
    /// <inheritdoc />
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ConfermationScenario
    {
        private ICommand _closeCommand;
        private readonly BaseViewModel _viewModel;
        /// <summary>
        /// Observable.Interval uses this as its period, so the first tick, and with it the
        /// automatic pop, comes five seconds after the constructor runs.
        /// </summary>
        private static readonly TimeSpan AutoClosePeriod = TimeSpan.FromSeconds(5);
        /// <summary>
        /// Null means no auto-close subscription is active; TriggerAutoClosingTimer only subscribes
        /// while it is null, and DisposeTriggerAutoClosing sets it back to null.
        /// </summary>
        private IDisposable _triggerAutoClosingDisposable;

        /// <summary>
        /// With the defaults the title shows an empty name followed by the created text rather than
        /// the modified text.
        /// </summary>
        public ConfermationScenario(string name = "", bool isModifyScenery=false)
        {
            InitializeComponent();
            _viewModel = new BaseViewModel();
            NavigationPage.SetHasNavigationBar(this, false);
            BindingContext = _viewModel;
            // The command must exist before InizializeVm runs, because that method hands it to the
            // top bar and builds the visibility mask from whether it is null.
            InitCommand();
            InizializeVm();
            SetTitle(name, isModifyScenery);
            TriggerAutoClosingTimer();
        }

        #region Private Function

        /// <summary>
        /// Init Command
        /// </summary>
        private void InitCommand()
        {
            _closeCommand = new Command(() => {
                MainThread.BeginInvokeOnMainThread(async () => {
                    try
                    {
                        // The timer is disposed only after the pop completes; if the pop throws,
                        // the exception is traced and the subscription stays alive.
                        await NavigationManager.PopToRootAsync().ConfigureAwait(true);
                        DisposeTriggerAutoClosing();
                    }
                    catch (Exception e)
                    {
                        Utils.TraceException(e, true);
                    }
                });
            });
        }

        /// <summary>
        /// Inizialize Viewmodel
        /// </summary>
        private void InizializeVm()
        {
            Container.BackgroundColor = UIHelper.DarkGray;
            _viewModel.LeftButtonTopBarTapped = _closeCommand;
            // Because InitCommand has already run, this yields "10010"; only the first character
            // depends on the command.
            _viewModel.TopBarVisibilityMask = (_closeCommand == null ? "0" : "1")+"0010";
            _viewModel.TopBarSVGLeftImage = "SS_home_close";
        }

        /// <summary>
        /// Set Title
        /// </summary>
        /// <param name="name"></param>
        /// <param name="isModifyScenery"></param>
        private void SetTitle(string name, bool isModifyScenery)
        {
            // Non-MTS devices put the title in the top bar, with the scenario label trimmed. MTS
            // devices fill the page's own FormattedTitle spans instead and add a space after the
            // name.
            if (!Constants.UIMeasure.DeviceType.IsMts())
            {
                TopBar.FormattedCenteredText = new List<(string text, Color color)>() {
                    (AppResources.Scenario.TrimEnd(), Color.White),
                    (name, UIHelper.Yellow),
                    (isModifyScenery ? AppResources.CorrectlyModifiedText : AppResources.CorrectlyCreatedText, Color.White )};
            }
            else
            {
                FormattedTitle.Spans.Add(new Span { Text = AppResources.Scenario, TextColor = Color.White });
                FormattedTitle.Spans.Add(new Span { Text = name + " ", TextColor = UIHelper.Yellow });
                FormattedTitle.Spans.Add(new Span { Text = isModifyScenery ? AppResources.CorrectlyModifiedText : AppResources.CorrectlyCreatedText, TextColor = Color.White });
            }
        }

        /// <summary>
        /// Trigger Autoclosing Timer
        /// </summary>
        private void TriggerAutoClosingTimer()
        {
            if (_triggerAutoClosingDisposable == null)
            {
                Action triggerAutoClosingAction = () => {
                    MainThread.BeginInvokeOnMainThread(async () => {
                        await NavigationManager.PopToRootAsync().ConfigureAwait(true);
                    });
                    // This runs on the Task.Run thread right after the pop is queued, without
                    // waiting for it, so the interval stops after its first tick and the page is
                    // popped once.
                    DisposeTriggerAutoClosing();
                };

                // Each tick runs the action on the thread pool, and the action moves navigation
                // back to the main thread.
                _triggerAutoClosingDisposable = Observable.Interval(AutoClosePeriod)
                                                           .Subscribe(x => Task.Run(triggerAutoClosingAction));
            }
        }


        /// <summary>
        /// Dispose Trigger Autoclosing
        /// </summary>
        private void DisposeTriggerAutoClosing()
        {
            if (_triggerAutoClosingDisposable != null)
            {
                // Clearing the field after disposing lets a later call to TriggerAutoClosingTimer
                // subscribe again.
                _triggerAutoClosingDisposable.TryDispose();
                _triggerAutoClosingDisposable = null;
            }
        }

        #endregion Private Function

        #region OverrideFunction

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // The handler is removed in OnDisappearing, so the page showing again does not add a
            // second handler.
            CloseButton.Clicked += CloseAction;
            ByMeLibUtils.SetImmersiveMode();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            CloseButton.Clicked -= CloseAction;
        }

        private void CloseAction(object sender, EventArgsButtonClicked e)
        {
            _closeCommand.Execute(null);
        }

        protected override bool OnBackButtonPressed()
        {
            _closeCommand.Execute(null);
            // Returning true cancels the default back navigation; the close command pops to root
            // instead.
            return true;
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            // Zero sizes from early layout passes are ignored, and once the view model reports
            // IsSizeSetted, later allocations are skipped.
            if (height > 0 && width > 0 && !_viewModel.IsSizeSetted)
            {
                _viewModel.SetSize(width, height);
            }
        }

        #endregion OverrideFunction
    }
}
