/*
 * A Xamarin.Forms view for a detail page with a title, an optional action icon, a close button and
 * an accept button, which reports clicks through two events. Property-changed callbacks push each
 * new value into named XAML elements and rebuild the top bar's five-character visibility mask. The
 * constructor makes a BaseViewModel the binding context, wires the button clicks and, except on
 * Mts devices, fills the view model's top bar images, mask and commands. The first size allocation
 * with a positive size, made while the view model's IsSizeSetted is false, stores the size, passes
 * it to the view model and recomputes the title margins.
 */
namespace Widgets.CommonLandscapeView.SystemFunctionDetails.CommonDetails.SingleActionDetail
{
    using System;
    using ByMeLib;
    using static ByMeLib.Constants;
    using ByMeLib.Helper;
    using Widgets.BlurView;
    using Widgets.CustomButton;
    using Widgets.IconWidget;
    using Widgets.ViewModels;
    using Widgets.TopBar;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SingleActionDetail : ByMeContentView
    {
        #region PROPERTIES

        public static BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(SingleActionDetail), "Default value", propertyChanged: OnTitlePropertyChanged);

        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        private static void OnTitlePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (SingleActionDetail)bindable;
            // The same text goes to the page label and the top bar. Writing Title back inside its
            // own callback sets an equal value, so the callback is not raised again.
            control.TitlePage.Text = control.TopBar.Title = control.Title = (string)newValue;
        }

        /// <summary>
        /// The property is registered under the name ActionIcon, so bindings and the CLR property
        /// use that name, not ActionItem.
        /// </summary>
        public static BindableProperty ActionItemProperty = BindableProperty.Create(nameof(ActionIcon), typeof(IconWidgetView), typeof(SingleActionDetail), null, propertyChanged: OnActionIconPropertyChanged);

        public IconWidgetView ActionIcon
        {
            get { return (IconWidgetView)GetValue(ActionItemProperty); }
            set { SetValue(ActionItemProperty, value); }
        }

        private static void OnActionIconPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (SingleActionDetail)bindable;

            var icoHost = (IconWidgetView)newValue;
            control.ActionIcon = icoHost;
            // Each new icon view is appended to the firstCommand container's children.
            control.firstCommand.Children.Add(icoHost);
        }

        public static BindableProperty ShowCloseButtonProperty = BindableProperty.Create(nameof(ShowCloseButton), typeof(bool), typeof(SingleActionDetail), true, propertyChanged: OnShowCloseButtonPropertyChanged);

        public bool ShowCloseButton
        {
            get { return (bool)GetValue(ShowCloseButtonProperty); }
            set { SetValue(ShowCloseButtonProperty, value); }
        }

        private static void OnShowCloseButtonPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (SingleActionDetail)bindable;

            // On Mts devices only the button visibility changes, and the top bar mask is left as
            // it was.
            control.CloseButton.IsVisible = control.ShowCloseButton = (bool)newValue;

            if (!UIMeasure.DeviceType.IsMts())
            {
                // The first character follows the close button, the fourth is "1" only on
                // non-landscape devices, and the last follows the accept button. For example,
                // close shown, landscape and accept hidden give "1" + "00" + "0" + "0" = "10000".
                control.TopBar.VisibilityMask = (control.ShowCloseButton ? "1" : "0") + "00" + (UIMeasure.DeviceType.IsLandscapeDevice() ? "0" : "1") + (control.ShowAcceptButton ? "1" : "0");
            }
        }

        public static BindableProperty ShowAcceptButtonProperty = BindableProperty.Create(nameof(ShowAcceptButton), typeof(bool), typeof(SingleActionDetail), true, propertyChanged: OnShowAcceptButtonPropertyChanged);

        public bool ShowAcceptButton
        {
            get { return (bool)GetValue(ShowAcceptButtonProperty); }
            set { SetValue(ShowAcceptButtonProperty, value); }
        }

        private static void OnShowAcceptButtonPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (SingleActionDetail)bindable;

            control.AcceptButton.IsVisible = control.ShowAcceptButton = (bool)newValue;

            if (!UIMeasure.DeviceType.IsMts())
            {
                control.TopBar.VisibilityMask = (control.ShowCloseButton ? "1" : "0") + "00" + (UIMeasure.DeviceType.IsLandscapeDevice() ? "0" : "1") + (control.ShowAcceptButton ? "1" : "0");
            }

            // The title's right margin depends on whether the accept button is shown, so it is
            // recomputed here.
            control.SetTitlePageMargin();
        }

        #endregion PROPERTIES

        #region EVENTS

        public event EventHandler CloseButtonEvent;

        public event EventHandler AcceptButtonEvent;

        /// <summary>
        /// Raises CloseButtonEvent with null arguments, then detaches both click handlers. After
        /// either button is clicked once, later clicks on either button raise nothing.
        /// </summary>
        private void OnCloseButton(object s, EventArgsButtonClicked e)
        {
            CloseButtonEvent?.Invoke(this, null);

            if (CloseButton != null)
                CloseButton.Clicked -= OnCloseButton;
            if (AcceptButton != null)
                AcceptButton.Clicked -= OnAcceptButton;
        }

        private void OnAcceptButton(object s, EventArgsButtonClicked e)
        {
            AcceptButtonEvent?.Invoke(this, null);

            if (CloseButton != null)
                CloseButton.Clicked -= OnCloseButton;
            if (AcceptButton != null)
                AcceptButton.Clicked -= OnAcceptButton;
        }

        #endregion EVENTS

        #region PRIVATE FIELDS

        private BaseViewModel _viewModel;
        /// <summary>
        /// These stay 0 until the first qualifying size allocation. A margin computed before that
        /// gets a right margin of 0 on tablets.
        /// </summary>
        private double _width = 0;
        private double _height = 0;

        #endregion PRIVATE FIELDS

        public SingleActionDetail()
        {
            InitializeComponent();

            VerticalOptions = LayoutOptions.FillAndExpand;
            HorizontalOptions = LayoutOptions.FillAndExpand;
            BindingContext = _viewModel = new BaseViewModel();

            CloseButton.Clicked += OnCloseButton;
            AcceptButton.Clicked += OnAcceptButton;

            // On Mts devices the view model's top bar values are not set here.
            if (!UIMeasure.DeviceType.IsMts())
                InizializeVm();
        }

        private void InizializeVm()
        {
            // This runs in the constructor, so both flags are still their default of true unless
            // set earlier. That gives "10001" on landscape devices and "10011" otherwise.
            _viewModel.TopBarVisibilityMask = (ShowCloseButton ? "1" : "0") + "00" + (UIMeasure.DeviceType.IsLandscapeDevice() ? "0" : "1") + (ShowAcceptButton ? "1" : "0");
            _viewModel.TopBarSVGLeftImage = "SS_home_close";
            // The top bar commands only raise the events. Unlike the button handlers, they do not
            // detach anything, so they can fire repeatedly.
            _viewModel.LeftButtonTopBarTapped = new Command(
                () =>
                {
                    CloseButtonEvent?.Invoke(this, null);
                });

            _viewModel.TopBarSVGRightImage = "SS_home_confirm";
            _viewModel.RightButtonTopBarTapped = new Command(
                () =>
                {
                    AcceptButtonEvent?.Invoke(this, null);
                });

        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            // The guard and SetSize read the Width and Height properties, while the stored fields
            // take the method's arguments.
            if (Width > 0 && Height > 0 && !_viewModel.IsSizeSetted)
            {
                _width = width;
                _height = height;
                _viewModel.SetSize(Width, Height);
                // By this point _width is set, so the tablet right margins get real values.
                SetTitlePageMargin();
                if (UIMeasure.DeviceType == DeviceType.mobile)
                {
                    AbsoluteLayout.SetLayoutBounds(slContainer, new Rectangle(0, 0, 1, 1));
                }
            }
        }

        /// <summary>
        /// Left always takes the view model's Margin. When the accept button is shown, Right is a
        /// share of the stored width on tablets. For a width of 1000, that is 90 on 4:3 and 85 on
        /// 16:9. On Mts it equals the left margin. On any other device type the existing margin is
        /// kept.
        /// </summary>
        private void SetTitlePageMargin()
        {
            if (ShowAcceptButton)
            {
                if (UIMeasure.DeviceType == DeviceType.tablet4_3)
                {
                    TitlePage.Margin = new Thickness()
                    {
                        Left = _viewModel.Margin,
                        Right = _width * 0.09
                    };
                }

                if (UIMeasure.DeviceType == DeviceType.tablet16_9)
                {
                    TitlePage.Margin = new Thickness()
                    {
                        Left = _viewModel.Margin,
                        Right = _width * 0.085
                    };
                }

                if (UIMeasure.DeviceType.IsMts())
                {
                    TitlePage.Margin = new Thickness()
                    {
                        Left = _viewModel.Margin,
                        Right = _viewModel.Margin
                    };
                }
            }
            else
            {
                // With no accept button, both sides use the view model's Margin on every device
                // type.
                TitlePage.Margin = new Thickness()
                {
                    Left = _viewModel.Margin,
                    Right = _viewModel.Margin
                };
            }
        }
    }


}
