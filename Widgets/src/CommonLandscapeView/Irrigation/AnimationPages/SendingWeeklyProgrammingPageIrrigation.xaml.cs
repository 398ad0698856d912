/*
 * Shows a three-stage Lottie spinner while a weekly programming send is in progress, and closes
 * the page once it finishes. When the start animation finishes, the page runs the supplied command
 * and loops the middle animation. The middle stage ends in one of two ways: the Realm collection
 * of SystemFunctionData reports a change, or a timeout elapses. When the end animation finishes,
 * the page removes itself from navigation. The Realm instance and its subscription live only
 * between OnAppearing and OnDisappearing.
 */
using System;
using System.Reactive.Linq;
using System.Windows.Input;
using Lottie.Forms;
using Realms;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using Widgets.BlurView;
using Widgets.TopBar;
using ByMeLib.Helper;
using Xamarin.Essentials;
using ByMeLib;
using ByMeLib.Database;
using ByMeLib.DataModel;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Resx;
using Comm.Log;

namespace Widgets.CommonLandscapeView.Irrigation.AnimationPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SendingWeeklyProgrammingPageIrrigation : ByMeContentPage
    {
        
        /// <summary>
        /// Timeout in seconds before the middle animation is ended even if no Realm change has
        /// arrived.
        /// </summary>
        private const int TimeOutMiddleAnimation = 30;

        private IDisposable _weeklyProgrammingSubscription;
        private readonly SendingWeeklyProgrammingPageVm _sendingWeeklyProgrammingPageVm;
        private readonly ICommand _commandToExecute;

        private IDisposable _loopAnimationTimer;

        private Realm _realm;

        public SendingWeeklyProgrammingPageIrrigation(ICommand commandToExecute)
        {
            InitializeComponent();

            NavigationPage.SetHasNavigationBar(this, false);

            _commandToExecute = commandToExecute;

            // The view model is also the binding context, so the size and spinner dimensions set
            // in OnSizeAllocated reach the XAML.
            _sendingWeeklyProgrammingPageVm = new SendingWeeklyProgrammingPageVm {Title = AppResources.SendingWeeklyProgrammingTitle};

            BindingContext = _sendingWeeklyProgrammingPageVm;
        }

        protected override void OnAppearing()
        {
            SubscribeForChanges();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            // The subscription is disposed before the Realm instance that produced it.
            _weeklyProgrammingSubscription.TryDispose();

            _realm.TryDispose();
        }

        private void SubscribeForChanges()
        {
            _realm = ByMeRealmProvider.GetRealm();

            _weeklyProgrammingSubscription = _realm.GetClimas().SubscribeForNotifications(ClimaCallback);
        }
        
        private void ClimaCallback(IRealmCollection<SystemFunctionData> sender, ChangeSet changes, Exception error)
        {
            // Realm delivers its initial notification with a null change set, so only a real
            // change ends the middle stage.
            if (error is null && !(changes is null))
            {
                // Stops the timeout so it cannot end the animation a second time.
                _loopAnimationTimer.TryDispose();

                EndMiddleAnimationAction();
            }
        }

        private void SpinnerStartOnOnFinish(object sender, EventArgs e)
        {
            // The command runs after the start animation finishes, so the send begins once the
            // spinner is already visible.
            _commandToExecute?.Execute(default);

            StartMiddleAnimationAction();

            SetupMiddleAnimationTimer();
        }

        private void StartMiddleAnimationAction()
        {
            SpinnerStart.IsVisible = false;

            SpinnerMiddle.IsVisible = true;

            SpinnerMiddle.Play();
        }

        private void SetupMiddleAnimationTimer()
        {
            var observableTimer = Observable.Interval(TimeSpan.FromSeconds(TimeOutMiddleAnimation));

            // Observable.Interval ticks repeatedly, so the subscription disposes itself after the
            // first tick to act as a one-shot timeout.
            _loopAnimationTimer = observableTimer.Subscribe(x =>
            {
                try
                {
                    EndMiddleAnimationAction();

                    _loopAnimationTimer.TryDispose();
                }
                catch (InvalidOperationException exception)
                {
                    LogBroker.Instance.TraceError(exception.Message, true);
                }
            });
        }

        private void EndMiddleAnimationAction()
        {
            // Timer ticks arrive on a thread-pool thread, so changes to the view are marshalled to
            // the UI thread.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                SpinnerMiddle.IsVisible = false;

                SpinnerEnd.IsVisible = true;

                SpinnerEnd.Play();
            });
        }

        private void SpinnerEndOnOnFinish(object sender, EventArgs e)
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                SpinnerEnd.IsVisible = false;

                // The page removes itself instead of popping, so it works even when it is not on
                // top of the stack.
                Navigation.RemovePage(this);
            });
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            // Width and height are zero or negative before layout. The IsSizeSetted flag limits
            // sizing to the first valid allocation; for example, a height of 800 gives a 400 by
            // 400 spinner.
            if (width > 0 && height > 0 && _sendingWeeklyProgrammingPageVm.IsSizeSetted == false)
            {
                _sendingWeeklyProgrammingPageVm.SetSize(width, height);

                _sendingWeeklyProgrammingPageVm.SpinnerWidth = _sendingWeeklyProgrammingPageVm.SpinnerHeight = height / 2;
            }
        }

    }
}
