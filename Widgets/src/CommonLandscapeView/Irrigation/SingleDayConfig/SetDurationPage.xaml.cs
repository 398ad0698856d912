/*
 * Lets the user pick an activation duration for one irrigation output and hands the edited
 * programming data back through OnPageClosed. The constructor parses the serialized data model,
 * adjusts the grid and title for tablet or phone, and seeds the time picker from that output's
 * stored period. It then builds the close and accept commands before the view model, so the top
 * bar buttons can bind to them. The top bar and the on-page buttons both run the same two
 * commands, and each command raises OnPageClosed and then removes the page from the navigation
 * stack.
 */
using ByMeLib;
using static ByMeLib.Constants;
using ByMeLib.DataModel;
using ByMeLib.Enum;
using ByMeLib.Helper;
using ByMeLib.Resx;
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Widgets.CustomButton;
using Widgets.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Widgets.CommonLandscapeView.Irrigation.SingleDayConfig
{
    public partial class SetDurationPage : ByMeContentPage
    {
        /// <summary>
        /// Close raises it with empty event args, while accept passes the programming data with the
        /// picked duration stored at _outputIndex.
        /// </summary>
        public event EventHandler<IrrigationEventArgs> OnPageClosed;
        private readonly BaseViewModel _model;
        private readonly IrrigationProgrammingData _programmingData;
        private readonly int _outputIndex;
        private ICommand _closeCommand;
        private ICommand _acceptCommand;
        /// <summary>
        /// These flags are never reset, so each command runs at most once per page instance; a
        /// double tap cannot raise a second event or call RemovePage twice.
        /// </summary>
        private bool _isCloseButtonClicked;
        private bool _isAcceptButtonClicked;

        public SetDurationPage(int outputIndex, string dataModel)
        {
            InitializeComponent();

            NavigationPage.SetHasNavigationBar(this, false);
            _outputIndex = outputIndex;
            _programmingData = IrrigationProgrammingData.Parse(dataModel);
            InitLayout();
            PopulateTitle();
            // _outputIndex must be a valid index into OutputsActivationPeriod, and this must run
            // after Parse has filled _programmingData.
            SetValueTimePicker(_programmingData.OutputsActivationPeriod[_outputIndex]);
            // The commands must exist before the view model initializer below reads them;
            // otherwise the top bar buttons would bind to null.
            InizializeCommands();
            _model = new BaseViewModel
            {
                TopBarVisibilityMask = "10011",
                TopBarSVGLeftImage = "SS_home_close",
                LeftButtonTopBarTapped = _closeCommand,
                TopBarSVGRightImage = "SS_home_confirm",
                RightButtonTopBarTapped = _acceptCommand,
            };

            BindingContext = _model;
        }

        private void SetValueTimePicker(int val)
        {
            ValueTimePicker.Format = ValueFormat.DAY_TO_MIN;
            // The value is held between 0 and 180 in steps of 5, so five increments from 0 give
            // 25.
            ValueTimePicker.LowerBound = 0;
            ValueTimePicker.UpperBound = 180;
            ValueTimePicker.IncreaseValue = 5;
            ValueTimePicker.Value = val;
        }


        private void InizializeCommands()
        {
            _closeCommand = new Command(() =>
            {
                if (!_isCloseButtonClicked)
                {
                    _isCloseButtonClicked = true;
                    OnPageClosed?.Invoke(this, new IrrigationEventArgs());
                    Navigation.RemovePage(this);
                }
            });

            _acceptCommand = new Command(() =>
            {
                if (!_isAcceptButtonClicked)
                {
                    _isAcceptButtonClicked = true;
                    // The picker value is cast to int, which truncates any fractional part before
                    // it is written back into the shared data.
                    _programmingData.OutputsActivationPeriod[_outputIndex] = (int)ValueTimePicker.Value;
                    OnPageClosed?.Invoke(this, new IrrigationEventArgs(_programmingData));
                    Navigation.RemovePage(this);
                }
            });
        }

        private void InitLayout()
        {
            // On tablets the content takes the middle 80% of the width and the middle 20% of the
            // height; phones keep the grid as declared in XAML.
            if (UIMeasure.DeviceType == DeviceType.Tablet)
            {
                gridContainer.ColumnDefinitions[0].Width = new GridLength(0.1, GridUnitType.Star);
                gridContainer.ColumnDefinitions[1].Width = new GridLength(0.8, GridUnitType.Star);
                gridContainer.ColumnDefinitions[2].Width = new GridLength(0.1, GridUnitType.Star);

                gridContainer.RowDefinitions[0].Height = new GridLength(0.4, GridUnitType.Star);
                gridContainer.RowDefinitions[1].Height = new GridLength(0.2, GridUnitType.Star);
                gridContainer.RowDefinitions[2].Height = new GridLength(0.4, GridUnitType.Star);
            }
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            // The size is forwarded to the view model only while IsSizeSetted reports false and
            // both dimensions are positive, because early layout passes can report zero.
            if (width > 0 && height > 0 && !_model.IsSizeSetted)
            {
                _model.SetSize(width, height);
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // The handlers are attached here and detached in OnDisappearing, so repeated appear
            // and disappear cycles do not stack subscriptions.
            CloseButton.Clicked += OnCloseButtonClicked;
            AcceptButton.Clicked += OnConfirmButtonClicked;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            if (CloseButton != null)
            {
                CloseButton.Clicked -= OnCloseButtonClicked;
            }
            if (AcceptButton != null)
            {
                AcceptButton.Clicked -= OnConfirmButtonClicked;
            }
        }

        private void PopulateTitle()
        {
            if (UIMeasure.DeviceType == DeviceType.Tablet)
            {
                // The output number is shown 1-based, so index 0 appears as output 1.
                TopBar.FormattedCenteredText = new List<(string, Color)>
            {
                (AppResources.IrrigationSetDurationTitle, Color.White),
                ($"{AppResources.IrrigationOutput}{_outputIndex+1}", UIHelper.Yellow)
            };
            }
            else
            {
                UIHelper.PopulateFormattedString(TitleFormattedString, AppResources.IrrigationSetDurationTitle, Color.White, true);
                UIHelper.PopulateFormattedString(TitleFormattedString, $"{AppResources.IrrigationOutput}{_outputIndex+1}", UIHelper.Yellow, true);
            }
        }

        private void OnCloseButtonClicked(object sender, EventArgsButtonClicked e)
        {
            // The commands ignore their parameter, so null is passed.
            _closeCommand.Execute(null);
        }

        private void OnConfirmButtonClicked(object sender, EventArgsButtonClicked e)
        {
            _acceptCommand.Execute(null);
        }
    }
}
