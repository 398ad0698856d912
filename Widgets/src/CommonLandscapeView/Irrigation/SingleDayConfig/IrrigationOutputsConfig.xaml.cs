/*
 * Lets the user pick an irrigation output and set its duration, while the title shows the total
 * duration of all outputs. The constructor parses the serialized programming data, builds the
 * close and accept commands, then builds the view model that fills the icon grid. Tapping a grid
 * item opens a duration page; when that page returns data, the data replaces ProgrammingData and
 * the grid is redrawn. Close and accept both dispose the page, raise OnPageClosed and remove the
 * page, but only accept passes the edited data. Button handlers are attached in OnAppearing and
 * detached in OnDisappearing.
 */
using System;
using System.Linq;
using System.Windows.Input;
using ByMeLib;
using static ByMeLib.Constants;
using ByMeLib.DataModel;
using ByMeLib.Helper;
using ByMeLib.Resx;
using Widgets.IconWidgetsView;
using Widgets.TopBar;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ByMeLib.Enum;
using ByMeLib.ExtensionsAndUtils;
using Widgets.BlurView;
using Widgets.CustomButton;

namespace Widgets.CommonLandscapeView.Irrigation.SingleDayConfig
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class IrrigationOutputsConfig : ByMeContentPage
	{
        private OutputsConfigViewModel _model;
		// Events

		// Page Closed
		public event EventHandler<IrrigationEventArgs> OnPageClosed;

		/// <summary>
		/// These flags make each command run its close sequence at most once, even if a button, the
		/// top bar and the back button all fire it.
		/// </summary>
		private bool _isCloseButtonClicked;
		private bool _isAcceptButtonClicked;

		// COMMANDS
		private ICommand _closeCommand;
		private ICommand _acceptCommand;

		// Data of the config
		public IrrigationProgrammingData ProgrammingData { get; private set; }

		// Initialization
		public IrrigationOutputsConfig(string dataModel)
		{
			// Required 
			InitializeComponent();

			// NoNav bar
			NavigationPage.SetHasNavigationBar(this, false);

			// This must run before InizializeVm, because the view model and the title both read
			// ProgrammingData.
			ProgrammingData = IrrigationProgrammingData.Parse(dataModel);

            // The commands must exist first: the view model initializer copies _closeCommand and
            // _acceptCommand, so reversing these two calls would give the top bar null commands.
            InizializeCommands();
			InizializeVm();
            // This writes to _model, so it must come after InizializeVm.
            ShowAcceptButton(true);
			BindingContext = _model;
		}
        private void PopulateTitle()
        {
            // On MTS devices the title is cleared and rebuilt inside the page's formatted string,
            // so redraws don't append to old text. On other devices the whole top bar text is
            // replaced.
            if(UIMeasure.DeviceType.IsMts())
            {
                UIHelper.ClearFormattedString(TitleFormattedString);
                UIHelper.PopulateFormattedString(TitleFormattedString, $"{AppResources.IrrigationChooseOutputTitle} - ", Color.White);
                UIHelper.PopulateFormattedString(TitleFormattedString, $"{AppResources.IrrigationFullDuration} {StringUtils.ToHMins(ProgrammingData.OutputsTotalDuration, ValueFormat.FULL)}", UIHelper.Yellow);
            }
            else
            {
                TopBar.FormattedCenteredText = new(){
                    ($"{AppResources.IrrigationChooseOutputTitle} - ", Color.White),
                    ($"{AppResources.IrrigationFullDuration} {StringUtils.ToHMins(ProgrammingData.OutputsTotalDuration, ValueFormat.FULL)}", UIHelper.Yellow)
                };
            }
        }
        private void InizializeVm()
        {
            _model = new OutputsConfigViewModel(ProgrammingData)
            {
                TopBarVisibilityMask = "10010",
                TopBarSVGLeftImage = "SS_home_close",
                LeftButtonTopBarTapped = _closeCommand,
                TopBarSVGRightImage = "SS_home_confirm",
                RightButtonTopBarTapped = _acceptCommand
            };

            ReDrawGrid();
        }

        private void ReDrawGrid()
        {
            PopulateTitle();
            // The icon list is rebuilt from the current activation periods and then given to the
            // grid again, so the grid shows the new list.
            _model.PopulateIconList(ProgrammingData.OutputsActivationPeriod);
            ContentOutputs.NoSFItemSource = _model.NoSfIconList;
        }

        private void InizializeCommands()
		{
            // Command that close the VieW
            _closeCommand = new Command(() =>
            {
                if(!_isCloseButtonClicked)
                {
                    _isCloseButtonClicked = true;
                    // Disposing happens before the event is raised and the page is removed.
                    Dispose();
                    OnPageClosed?.Invoke(this, new IrrigationEventArgs());
					Navigation.RemovePage(this);
                }
			});

			_acceptCommand = new Command(() =>
            {
                if(!_isAcceptButtonClicked)
				{
					_isAcceptButtonClicked = true;
					Dispose();
					// This passes the current ProgrammingData, which OnSetDurationResult may have
					// replaced after earlier edits.
					OnPageClosed?.Invoke(this, new IrrigationEventArgs(ProgrammingData));
					Navigation.RemovePage(this);
                }
			});
		}

		// Resizing
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            // IsSizeSetted keeps this to the first allocation with a positive size; zero sizes
            // during layout are skipped. The top margin becomes 110 on phones and 40 on other
            // non-MTS devices.
            if (width > 0 && height > 0 && !_model.IsSizeSetted)
            {
                _model.SetSize(width, height);
                if (!UIMeasure.DeviceType.IsMts())
                {
                    ContentOutputs.Margin = new Thickness(ContentOutputs.Margin.Left, UIMeasure.DeviceType == DeviceType.Phone ? 110 : 40, ContentOutputs.Margin.Right, ContentOutputs.Margin.Bottom);
                }
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            CloseButton.Clicked += CloseButton_Clicked;
            AcceptButton.Clicked += AcceptButton_Clicked;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            if (CloseButton != null)
            {
                CloseButton.Clicked -= CloseButton_Clicked;
            }
            if (AcceptButton != null)
            {
                AcceptButton.Clicked -= AcceptButton_Clicked;
            }
        }

        private void AcceptButton_Clicked(object sender, EventArgsButtonClicked e)
        {
            _acceptCommand.Execute(null);
        }

        private void CloseButton_Clicked(object sender, EventArgsButtonClicked e)
        {
            _closeCommand.Execute(null);
        }

        protected override bool OnBackButtonPressed()
        {
            _closeCommand.Execute(null);
            // Returning true consumes the back press, so the page closes only through the close
            // command.
            return true;
        }

        private void ScrollingGrid_ItemTapped(object sender, EventArgsGridItemClicked e)
        {
            // The output index comes from the last word of the title. For example, "Output 3"
            // gives 3, and index 2 is passed on. A title whose last word is not an integer does
            // nothing.
            if (int.TryParse(e.ViewModel.Title.Split(' ').LastOrDefault(), out int result))
            {


                var setDurationPage = new SetDurationPage(result - 1, ProgrammingData.ToJson());
                setDurationPage.OnPageClosed += OnSetDurationResult;
                this.Navigation.TryPushAsync(setDurationPage);

            }
        }

        private void OnSetDurationResult(object sender, IrrigationEventArgs e)
        {
            // If the returned model is not programming data, the current data is kept. The handler
            // is unsubscribed either way.
            if (e.Model is IrrigationProgrammingData model)
            {
                ProgrammingData = model;
                ReDrawGrid();
            }
            ((SetDurationPage)sender).OnPageClosed -= OnSetDurationResult;
        }

        private void ShowAcceptButton(bool visibility)
        {
            if (visibility)
            {
                // The accept button is shown only on MTS devices.
                AcceptButton.IsVisible = UIMeasure.DeviceType.IsMts();
                _model.TopBarVisibilityMask = "10011";
            }
            else
            {
                AcceptButton.IsVisible = false;
                _model.TopBarVisibilityMask = "10010";
            }

        }

        public override void Dispose()
		{
			// Only the output grid is disposed here.
			ContentOutputs.TryDispose();
		}
	}
}
