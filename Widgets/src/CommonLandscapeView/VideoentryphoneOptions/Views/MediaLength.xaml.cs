/*
 * Shows a page for viewing and changing the answering machine's media length in seconds. The
 * constructor opens a Realm, takes the first answering-machine settings record and, if one exists,
 * seeds the time picker from its "SFE_MediaLengthInSeconds" state and wires the footer buttons.
 * Footer buttons, top-bar buttons and the hardware back button all go through two commands. Close
 * pops and disposes the page, while accept sends the picker value for the matching command and
 * then closes. Dispose unhooks the button handlers and releases the Realm.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Input;
using ByMeLib;
using ByMeLib.Connections;
using ByMeLib.Database;
using ByMeLib.DataModel;
using ByMeLib.Helper;
using ByMeLib.Resx;
using Widgets.CustomButton;
using Widgets.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ByMeLib.ExtensionsAndUtils;

namespace Widgets.CommonLandscapeView.VideoentryphoneOptions.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MediaLength : ByMeContentPage
    {
        private BaseViewModel _viewModel;
        private readonly Realms.Realm _realm;
        private readonly SystemFunctionData _answeringMachine;
        private ICommand _acceptCommand;
        private ICommand _closeCommand;

        public MediaLength()
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            _realm = ByMeRealmProvider.GetRealm();
            _answeringMachine = _realm.GetAwmSettings().FirstOrDefault();
            // Commands must exist before InizializeVm runs, because the view model copies
            // _closeCommand and _acceptCommand when it is built; in the other order the top-bar
            // buttons would get null commands.
            InizializeCommands();
            InizializeVm();
            // Without a settings record the footer buttons are neither sized nor wired and the
            // picker keeps its default, though the top-bar commands still work.
            if (_answeringMachine != null)
            {
                var mediaLengthState = _answeringMachine?.States?.FirstOrDefault(element => element.Sfetype == "SFE_MediaLengthInSeconds");

                CloseButton.HeightRequest = (int) Constants.UIMeasure.FooterHeight;
                CloseButton.WidthRequest = (int) Constants.UIMeasure.FooterCellWidth;
                AcceptButton.HeightRequest = (int) Constants.UIMeasure.FooterHeight;
                AcceptButton.WidthRequest = (int) Constants.UIMeasure.FooterCellWidth;
                CloseButton.Clicked += CloseButton_Clicked;
                AcceptButton.Clicked += AcceptButton_Clicked;
                try
                {
                    // A missing state gives a null value, which converts to 0. A value that cannot
                    // be converted throws instead and shows the no-timeout message.
                    TimePicker.Value = Convert.ToDouble(mediaLengthState?.Value);
                }
                catch (Exception)
                {
                    TimePicker.ShowBoundMessage(AppResources.NoTimeoutSetted);
                }
            }
        }

        private void InizializeCommands()
        {
            _closeCommand = new Command(Close);
            _acceptCommand = new Command(AcceptCommand);
        }

        private void InizializeVm()
        {
            _viewModel = new BaseViewModel
            {
                TopBarVisibilityMask = "10011",
                TopBarSVGLeftImage = "SS_home_close",
                LeftButtonTopBarTapped = _closeCommand,
                TopBarSVGRightImage = "SS_home_confirm",
                RightButtonTopBarTapped = _acceptCommand,
            };
            BindingContext = _viewModel;
        }

        /// <summary>
        /// Back button 
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            _closeCommand?.Execute(null);
            // Returning true consumes the back press, so the page leaves only through Close.
            return true;
        }

        /// <summary>
        /// Close button to close the PopOver
        /// </summary>
        private void CloseButton_Clicked(object sender, EventArgsButtonClicked e)
        {
            _closeCommand?.Execute(null);
        }

        /// <summary>
        /// Close button to close the PopOver
        /// </summary>
        private void Close()
        {
            Navigation.PopAsync();
            // The page disposes itself right after starting the pop, so it must not be shown
            // again.
            Dispose();
        }

        /// <summary>
        /// Accept button to send the command
        /// </summary>
        private void AcceptButton_Clicked(object sender, EventArgsButtonClicked e)
        {
            _acceptCommand?.Execute(null);
        }

        /// <summary>
        /// Calls when size allocation is called
        /// </summary>
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            // Layout can report non-positive sizes before the first real pass, so sizing waits for
            // real dimensions.
            if (Width > 0 && Height > 0)
            {
                // The title scales with page height: a height of 600 gives a font size of 30.
                TitleLabel.FontSize = 0.05 * Height;
                if (Constants.UIMeasure.DeviceType == DeviceType.mobile)
                {
                    GridLayoutContainer.BackgroundColor = UIHelper.DarkGray;
                    // With side columns of 0.128 star and a middle column of 1 star, the picker
                    // gets 1/1.256, about 80% of the width, and each side about 10%.
                    grdTimePicker.ColumnDefinitions[0].Width = new GridLength(0.128, GridUnitType.Star);
                    grdTimePicker.ColumnDefinitions[1].Width = GridLength.Star;
                    grdTimePicker.ColumnDefinitions[2].Width = new GridLength(0.128, GridUnitType.Star);
                }
            }
        }

        public override void Dispose()
        {
            if (CloseButton != null)
                CloseButton.Clicked -= CloseButton_Clicked;
            if (AcceptButton != null)
                AcceptButton.Clicked -= AcceptButton_Clicked;
            _realm.TryDispose();
        }

        private void AcceptCommand()
        {
            // The command is matched by the same type string as the state read in the constructor.
            var command = _answeringMachine?.Commands?.FirstOrDefault(s => s.Sfetype == "SFE_MediaLengthInSeconds");
            // With no matching command nothing is sent and the page stays open.
            if(command != null)
            {
                // InvariantCulture keeps '.' as the decimal separator, so 30.5 is always sent as
                // "30.5" whatever the device locale.
                ConnectionSetupService.Instance.SendCommand(TimePicker.Value.ToString(CultureInfo.InvariantCulture), command, _answeringMachine?.GatewayUid);
                Close();
            }
        }
    }
}
