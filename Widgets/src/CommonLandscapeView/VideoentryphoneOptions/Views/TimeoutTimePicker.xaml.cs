/*
 * A page for picking the ringtone timeout in seconds, which is then saved to every stored ringtone
 * settings record. The constructor opens a Realm, seeds the picker from the first settings record,
 * and builds the close and accept commands. Those commands serve both the footer buttons and the
 * top bar through the view model. Accepting writes the chosen value in its own Realm transaction.
 * Both commands pop the page and call Dispose, which releases the constructor's Realm and unhooks
 * the event handlers.
 */
using System;
using System.Linq;
using System.Windows.Input;
using Comm.Common;
using ByMeLib;
using static ByMeLib.Constants;
using ByMeLib.DataModel;
using ByMeLib.Database;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Helper;
using ByMeLib.Resx;
using Widgets.CustomButton;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Widgets.CommonLandscapeView.VideoentryphoneOptions.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TimeoutTimePicker : ByMeContentPage
    {
        private ViewModels.BaseViewModel _viewModel;
        private readonly Realms.Realm _realm;
        private readonly RingtonesSettings _ringtonesSettings;

        ICommand _acceptCommand;
        ICommand _closeCommand;

        public TimeoutTimePicker()
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            _realm = ByMeRealmProvider.GetRealm();
            _ringtonesSettings = Queries.GetRingtonesSettings(_realm).ToList().FirstOrDefault();
            // The commands must exist before InizializeVm runs, because the view model copies the
            // command references; in the reverse order the top bar would be bound to null.
            InizializeCommands();
            InizializeVm();
            CloseButton.Clicked += CloseButton_Clicked;
            AcceptButton.Clicked += AcceptButton_Clicked;
            TimePicker.OnLowerBoundReachedEvent += ShowMessageNoTimeout;

            TimePicker.Value = _ringtonesSettings?.TimeoutSec ?? 0;

            // A value of 0 means no timeout, so the bound message is shown at once instead of
            // waiting for the lower-bound event.
            if (TimePicker.Value == 0)
            {
                TimePicker.ShowBoundMessage(AppResources.NoTimeoutSetted);
            }
        }

        private void InizializeCommands()
        {
            _closeCommand = new Command(() =>
            {
                Navigation.PopAsync();
                Dispose();
            });

            _acceptCommand = new Command(() =>
            {
                var time = TimePicker.Value;
                // At the lower bound the picker's own value is ignored and 0 is stored, meaning no
                // timeout.
                if (TimePicker.IsLowerBoundReached)
                {
                    time = 0;
                }

                // This Realm is separate from the page's own and is disposed in finally. A failed
                // write is only traced, and the page still closes.
                var realm = ByMeRealmProvider.GetRealm();
                try
                {
                    var ringtones = Queries.GetRingtonesSettings(realm);
                    realm.Write(() =>
                    {
                        // Every settings record gets the same timeout, not only the first one used
                        // to seed the picker.
                        foreach (var rs in ringtones)
                        {
                            rs.TimeoutSec = (int)time;
                        }

                    });
                }
                catch (Exception ex)
                {
                    Comm.Common.Utils.TraceException(ex);
                }
                finally
                {
                    realm.TryDispose();
                }

                Navigation.PopAsync();
                Dispose();
            });

            
            CloseButton.HeightRequest = (int) UIMeasure.FooterHeight;
            CloseButton.WidthRequest = (int) UIMeasure.FooterCellWidth;
            AcceptButton.HeightRequest = (int) UIMeasure.FooterHeight;
            AcceptButton.WidthRequest = (int) UIMeasure.FooterCellWidth;
        }

        private void InizializeVm()
        {
            // The top bar's left and right buttons run the same commands as the footer's close and
            // accept buttons.
            _viewModel = new ViewModels.BaseViewModel
            {
                TopBarVisibilityMask = "10011",
                TopBarSVGLeftImage = "SS_home_close",
                LeftButtonTopBarTapped = _closeCommand,
                TopBarSVGRightImage = "SS_home_confirm",
                RightButtonTopBarTapped = _acceptCommand
            };
            BindingContext = _viewModel;
        }

        void ShowMessageNoTimeout(object sender, EventArgs e)
        {
            TimePicker.ShowBoundMessage(AppResources.NoTimeoutSetted);
        }

        private void CloseButton_Clicked(object sender, EventArgsButtonClicked e)
        {
            _closeCommand.Execute(null);
        }

        private void AcceptButton_Clicked(object sender, EventArgsButtonClicked e)
        {
            _acceptCommand.Execute(null);
        }
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            // The guard skips layout passes where the size is not yet positive.
            if (Width > 0 && Height > 0)
            {
                // For example, a height of 800 gives a title font size of 40.
                TitleLabel.FontSize = 0.05 * Height;

                if (UIMeasure.DeviceType == DeviceType.mobile)
                {
                    GridLayoutContainer.BackgroundColor = UIHelper.DarkGray;
                    // On mobile, each arrow column takes ArrowButtonTimeOutSettings star shares
                    // against one share for the centre column.
                    gridTimePicker.ColumnDefinitions[0].Width = new GridLength(UIMeasure.ArrowButtonTimeOutSettings, GridUnitType.Star);
                    gridTimePicker.ColumnDefinitions[1].Width = GridLength.Star;
                    gridTimePicker.ColumnDefinitions[2].Width = new GridLength(UIMeasure.ArrowButtonTimeOutSettings, GridUnitType.Star);
                }
            }
        }

        public override void Dispose()
        {
            // This releases the Realm opened in the constructor. The null checks let Dispose run
            // even if the named controls are not set.
            _realm.TryDispose();
            if (CloseButton != null)
            {
                CloseButton.Clicked -= CloseButton_Clicked;
            }
            if (AcceptButton != null)
            {
                AcceptButton.Clicked -= AcceptButton_Clicked;
            }
            if (TimePicker != null)
            {
                TimePicker.OnLowerBoundReachedEvent -= ShowMessageNoTimeout;
            }

        }
    }
}
