using System;
using System.Threading.Tasks;
using System.Windows.Input;
using ByMeLib;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Helper;
using ByMeLib.Resx;
using Widgets.CommonLandscapeView.Energy.ViewModels;
using Widgets.CustomButton;
using Xamarin.Essentials;
using Xamarin.Forms;
using static ByMeLib.Constants;

namespace Widgets.CommonLandscapeView.Energy.PersonalizzaEnergy
{
    /// <summary>
    /// Energy setting page that lists the pulse counters (one row per partial counter and counting
    /// frequency of each measure-counter function) with an editable value; accepting sends each
    /// edited value with its own command (partial counter reset, counting frequency) and closes the page.
    /// </summary>
    public sealed class ModificaContaimpulsi : ByMeContentPage, IEnergySettingsPage
    {
        private readonly ModificaContaimpulsiViewModel _viewModel;
        private readonly AbsoluteLayout _absoluteLayout;
        private TopBar.TopBar _topBar;
        private CloseButton _closeButton;
        private AcceptButton _acceptButton;
        private ICommand _closeCommand;
        private ICommand _acceptCommand;
        private bool _isCloseButtonAlreadyClicked;

        public event EventHandler OnPageClosed;

        public ModificaContaimpulsi()
        {
            NavigationPage.SetHasNavigationBar(this, false);
            BindingContext = _viewModel = new ModificaContaimpulsiViewModel
            {
                Title = AppResources.EnergyFifthSettingTitle,
                // Nothing is edited yet: the top bar shows no accept button until a value changes.
                TopBarVisibilityMask = "10010",
                AcceptButtonVisible = false
            };
            SetCommands();

            _absoluteLayout = new AbsoluteLayout { BackgroundColor = UIHelper.DarkGray };
            _absoluteLayout.Children.Add(CreateCountersList(), new Rectangle(0.5, 0.5, AbsoluteLayout.AutoSize, 0.7), AbsoluteLayoutFlags.PositionProportional | AbsoluteLayoutFlags.HeightProportional);
            CreateBottomButtons();
            // Mts devices get no top bar: closing and accepting come from the bottom buttons.
            if (!UIMeasure.DeviceType.IsMts())
            {
                InitializeTopBar();
            }

            Content = _absoluteLayout;
        }

        private void SetCommands()
        {
            _closeCommand = new Command(Close);
            _acceptCommand = new Command(() =>
            {
                _viewModel.SendCommand();
                Close();
            });
        }

        private ListView CreateCountersList()
        {
            var list = new ListView
            {
                BackgroundColor = Color.Transparent,
                SeparatorColor = UIHelper.MediumGray,
                SelectionMode = ListViewSelectionMode.None,
                HasUnevenRows = false,
                ItemsSource = _viewModel.Counters,
                ItemTemplate = new DataTemplate(() =>
                {
                    var name = new Label
                    {
                        TextColor = Color.White,
                        VerticalTextAlignment = TextAlignment.Center,
                        LineBreakMode = LineBreakMode.TailTruncation
                    };
                    name.SetBinding(Label.TextProperty, nameof(Counter.Name));
                    var value = new Entry
                    {
                        Keyboard = Keyboard.Numeric,
                        TextColor = Color.White,
                        HorizontalTextAlignment = TextAlignment.End,
                        VerticalOptions = LayoutOptions.Center
                    };
                    value.SetBinding(Entry.TextProperty, nameof(Counter.Value), BindingMode.TwoWay);
                    var row = new Grid
                    {
                        Padding = new Thickness(10, 0),
                        ColumnDefinitions =
                        {
                            new ColumnDefinition { Width = GridLength.Star },
                            new ColumnDefinition { Width = GridLength.Star }
                        }
                    };
                    row.Children.Add(name, 0, 0);
                    row.Children.Add(value, 1, 0);
                    return new ViewCell { View = row };
                })
            };
            list.SetBinding(VisualElement.WidthRequestProperty, nameof(ModificaContaimpulsiViewModel.ListViewWidth));
            list.SetBinding(ListView.RowHeightProperty, nameof(ModificaContaimpulsiViewModel.ListViewRowHeight));
            return list;
        }

        private void CreateBottomButtons()
        {
            _closeButton = new CloseButton { Style = UIHelper.PoupUpButtonStyle };
            _closeButton.SetBinding(HeightRequestProperty, "BottomButtonHeight");
            _closeButton.SetBinding(WidthRequestProperty, "BottomButtonWidth");
            _closeButton.Clicked += CloseButton_Clicked;
            // Proportional position 0,1 is the bottom-left corner and 1,1 the bottom-right one.
            _absoluteLayout.Children.Add(_closeButton, new Rectangle(0, 1, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize), AbsoluteLayoutFlags.PositionProportional);

            _acceptButton = new AcceptButton { Style = UIHelper.PoupUpButtonStyle };
            _acceptButton.SetBinding(HeightRequestProperty, "BottomButtonHeight");
            _acceptButton.SetBinding(WidthRequestProperty, "BottomButtonWidth");
            _acceptButton.SetBinding(IsVisibleProperty, nameof(ModificaContaimpulsiViewModel.AcceptButtonVisible));
            _acceptButton.Clicked += AcceptButton_Clicked;
            _absoluteLayout.Children.Add(_acceptButton, new Rectangle(1, 1, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize), AbsoluteLayoutFlags.PositionProportional);
        }

        private void InitializeTopBar()
        {
            _topBar = new TopBar.TopBar
            {
                BindingContext = _viewModel,
                LeftButtonTappedCommand = _closeCommand,
                RightButtonTappedCommand = _acceptCommand,
                SVGLeftImage = "SS_home_close",
                SVGRightImage = "SS_home_confirm",
                MainColorMobile = _viewModel.MainColor
            };
            _topBar.SetBinding(TopBar.TopBar.VisibilityMaskProperty, nameof(ModificaContaimpulsiViewModel.TopBarVisibilityMask));
            _topBar.SetBinding(TopBar.TopBar.TitleProperty, nameof(ModificaContaimpulsiViewModel.Title));
            _absoluteLayout.Children.Add(_topBar, new Rectangle(0, 0, 1, UIMeasure.DeviceType == DeviceType.mobile ? 0.16 : 0.122), AbsoluteLayoutFlags.All);
        }

        private void CloseButton_Clicked(object sender, EventArgsButtonClicked e) => _closeCommand.Execute(null);

        private void AcceptButton_Clicked(object sender, EventArgsButtonClicked e) => _acceptCommand.Execute(null);

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            _viewModel.SetSize(width, height);
        }

        protected override bool OnBackButtonPressed()
        {
            Close();
            // The page removes itself, so the platform never pops it.
            return true;
        }

        /// <summary>
        /// Repeated closes are ignored, so OnPageClosed fires and the page is removed only once.
        /// </summary>
        private void Close()
        {
            if (_isCloseButtonAlreadyClicked)
                return;

            _isCloseButtonAlreadyClicked = true;
            OnPageClosed?.Invoke(this, EventArgs.Empty);
            MainThread.BeginInvokeOnMainThread(async () =>
            {
                await Task.Delay(250); //Wait for page sliding animation to finish
                Navigation.RemovePage(this);
                _closeButton.Clicked -= CloseButton_Clicked;
                _acceptButton.Clicked -= AcceptButton_Clicked;
                _topBar.TryDispose();
                _viewModel.Dispose();
            });
        }
    }
}
