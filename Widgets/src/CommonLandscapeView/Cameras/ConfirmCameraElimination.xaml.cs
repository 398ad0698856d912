/*
 * Shows a confirmation page for deleting one camera, with the camera name highlighted inside a
 * localized subtitle. The constructor builds two commands, close and accept, and hands them to the
 * view model as the top bar's left and right button actions. The page's own Cancel and Accept
 * buttons and the hardware back button run the same commands. Accept deletes the camera through
 * DataManager; both commands then remove the page and raise OnPageClosed.
 */
using System;
using System.Windows.Input;
using ByMeLib;
using ByMeLib.DataModel;
using ByMeLib.Helper;
using Comm.Common;
using Widgets.CustomButton;
using Widgets.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static ByMeLib.Resx.AppResources;

namespace Widgets.CommonLandscapeView.Cameras
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ConfirmCameraElimination : ByMeContentPage
    {
        private readonly int _cameraIdsf;
        private ConfirmCameraEliminationModel _model;
        private ICommand _acceptCommand;
        private ICommand _closeCommand;
        /// <summary>
        /// These flags are never reset, so each command acts at most once per page instance, which
        /// keeps repeated taps from deleting or removing twice.
        /// </summary>
        private bool _isAcceptButtonClicked;
        private bool _isCancelButtonClicked;
        
        public ConfirmCameraElimination(int cameraIdsf, string cameraName)
        {
            InitializeComponent();
            if (!Constants.UIMeasure.DeviceType.IsMts())
            {
                TitleLabel.Text = string.Empty;
            }

            NavigationPage.SetHasNavigationBar(this, false);
            // Commands must exist before InizializeVm runs, because the model's top bar properties
            // copy _closeCommand and _acceptCommand at that point; swapping these calls would
            // leave them null.
            InizializeCommands();
            InizializeVm();
            BindingContext = _model;

            // Being readonly, the id can only be set here; the accept command reads it when it
            // runs later.
            _cameraIdsf = cameraIdsf;

            var name = Constants.Colors.HtmlYellowFont(cameraName);
            var suggestion = Constants.DeviceInfoMobile.IsIOS
                ? Constants.Colors.HtmlWhiteFont(DeleteCameraSubtitle)
                : DeleteCameraSubtitle;

            // The subtitle is a format string whose placeholder receives the highlighted name; on
            // iOS the subtitle is wrapped by HtmlWhiteFont before formatting.
            Suggestion.Text = string.Format(suggestion, name);
        }

        private void InizializeVm()
        {
            _model = new ConfirmCameraEliminationModel
            {
                TopBarVisibilityMask = "10011",
                TopBarSVGLeftImage = "SS_home_close",
                LeftButtonTopBarTapped = _closeCommand,
                TopBarSVGRightImage = "SS_home_confirm",
                RightButtonTopBarTapped = _acceptCommand
            };
        }

        private void InizializeCommands()
        {
            _closeCommand = new Command(() =>
            {
                if (_isCancelButtonClicked == false)
                {
                    _isCancelButtonClicked = true;
                    Navigation.RemovePage(this);
                    OnPageClosed?.Invoke(this, EventArgs.Empty);
                }
            });
            _acceptCommand = new Command(() =>
            {
                if (_isAcceptButtonClicked == false)
                {
                    _isAcceptButtonClicked = true;
                    // The deletion happens before the page is removed and OnPageClosed is raised,
                    // so listeners are notified only after the delete call returns.
                    DataManager.DeleteDigitalCamera(_cameraIdsf);
                    Navigation.RemovePage(this);
                    OnPageClosed?.Invoke(this, EventArgs.Empty);
                }
            });
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            // Non-positive sizes are skipped so the model only receives real dimensions.
            if (width > 0 && height > 0)
            {
                Utils.IsMethodOnMainThread(Utils.GetCurrentMethod());
                _model.SetSize(width, height);
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Handlers are attached here and detached in OnDisappearing, so a page that appears
            // again does not gain duplicate subscriptions.
            CancelButton.Clicked += CancelButton_Clicked;
            AcceptButton.Clicked += AcceptButton_Clicked;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            if (CancelButton?.Clicked != null) CancelButton.Clicked -= CancelButton_Clicked;
            if (AcceptButton?.Clicked != null) AcceptButton.Clicked -= AcceptButton_Clicked;
        }

        private void CancelButton_Clicked(object sender, EventArgsButtonClicked e)
        {
            _closeCommand.Execute(null);
        }

        protected override bool OnBackButtonPressed()
        {
            // Closing runs the close command, which removes the page and raises OnPageClosed,
            // so the default back handling is skipped.
            _closeCommand.Execute(null);
            return true;
        }

        private void AcceptButton_Clicked(object sender, EventArgsButtonClicked e)
        {
            _acceptCommand.Execute(null);
        }

        public event EventHandler OnPageClosed;
    }

    public class ConfirmCameraEliminationModel : BaseViewModel
    {
        /// <summary>
        /// Hides the base SetSize with new and forwards the values unchanged to it.
        /// </summary>
        public new void SetSize(double width, double height)
        {
            base.SetSize(width, height);
        }
    }
}
