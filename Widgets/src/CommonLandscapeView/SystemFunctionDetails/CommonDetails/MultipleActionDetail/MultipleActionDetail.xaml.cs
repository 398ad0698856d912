/*
 * A Xamarin.Forms detail panel that shows a title, a second title, a grid of icon command buttons
 * and a supplied content view, and raises CloseButtonEvent or AcceptButtonEvent when the user
 * dismisses or confirms. Bindable property callbacks write values straight into named XAML
 * elements and, off MTS devices, rebuild the top bar's five-character visibility mask from the two
 * button flags and the device orientation. The constructor makes a BaseViewModel the binding
 * context and, off MTS, wires its top-bar commands to the same two events. Size-based padding and
 * margins are applied on the first layout pass with a positive size, while the full-size and
 * multi-row helpers move children and swap row definitions in the container grids.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using ByMeLib;
using ByMeLib.Helper;
using Widgets.TopBar;
using Widgets.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using Widgets.CustomButton;
using System.Linq;
using Color = Xamarin.Forms.Color;

namespace Widgets.CommonLandscapeView.SystemFunctionDetails.CommonDetails.MultipleActionDetail
{
    using View = Xamarin.Forms.View;
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MultipleActionDetail : ByMeAbsoluteLayout
    {
        #region Bindable Properties
        /// <summary>
        /// Text and colour pairs for the top bar's centred title; the default is null, and the
        /// callback runs only when a different list is assigned.
        /// </summary>
        public static BindableProperty TitleTopProperty = BindableProperty.Create("TitleTop", typeof(List<(string, Xamarin.Forms.Color)>), typeof(MultipleActionDetail), default(List<(string, Xamarin.Forms.Color)>), BindingMode.OneWay, null, OnTitleTopPropertyChanged);

        private static void OnTitleTopPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (MultipleActionDetail)bindable;
            // The list is passed on as is; changing its items later sets no property, so callers
            // must assign a new list to refresh the top bar.
            control.TopBar.FormattedCenteredText = (List<(string, Xamarin.Forms.Color)>)newValue;
        }
        public List<(string Title, Xamarin.Forms.Color Color)> TitleTop
        {
            get
            {
                return (List<(string, Xamarin.Forms.Color)>)GetValue(TitleTopProperty);
            }

            set
            {
                SetValue(TitleTopProperty, value);
            }
        }

        /// <summary>
        /// The callback does not run for the default value, so TitlePage and the top bar keep their
        /// XAML text until Title is actually set.
        /// </summary>
        public static BindableProperty TitleProperty = BindableProperty.Create("Title", typeof(string), typeof(MultipleActionDetail),
            "Default value", BindingMode.OneWay, propertyChanged: OnTitlePropertyChanged);

        private static void OnTitlePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (MultipleActionDetail)bindable;
            // The chained assignment gives the top bar's title and the page label the same string.
            control.TitlePage.Text = control.TopBar.Title = (string)newValue;
        }

        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        /// <summary>
        /// Secondary title shown in RedTitlePage; it starts empty.
        /// </summary>
        public static BindableProperty RedTitleProperty = BindableProperty.Create("RedTitle", typeof(string), typeof(MultipleActionDetail),
            "", BindingMode.OneWay, propertyChanged: OnRedTitlePropertyChanged);

        private static void OnRedTitlePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (MultipleActionDetail)bindable;
            control.RedTitlePage.Text = (string)newValue;
        }

        public string RedTitle
        {
            get { return (string)GetValue(RedTitleProperty); }
            set { SetValue(RedTitleProperty, value); }
        }

        /// <summary>
        /// Defaults to true, so the close button stays visible unless the binding turns it off.
        /// </summary>
        public static BindableProperty ShowCloseButtonProperty = BindableProperty.Create("ShowCloseButton", typeof(bool), typeof(MultipleActionDetail),
            true, BindingMode.OneWay, propertyChanged: OnShowCloseButtonPropertyChanged);

        private static void OnShowCloseButtonPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (MultipleActionDetail)bindable;
            control.CloseButton.IsVisible = (bool)newValue;
            if (!Constants.UIMeasure.DeviceType.IsMts())
            {
                // Mask layout: first character is the close flag, then "00", then "0" on landscape
                // devices or "1" otherwise, then the accept flag. For example, close shown and
                // accept hidden on a portrait phone gives "10010". Both flags are read from the
                // properties, so the mask reflects the current values of each.
                control.TopBar.VisibilityMask = (control.ShowCloseButton ? "1" : "0") + "00" + (Constants.UIMeasure.DeviceType.IsLandscapeDevice() ? "0" : "1") + (control.ShowAcceptButton ? "1" : "0");
            }
        }

        public bool ShowCloseButton
        {
            get { return (bool)GetValue(ShowCloseButtonProperty); }
            set { SetValue(ShowCloseButtonProperty, value); }
        }
        
        public static BindableProperty ShowAcceptButtonProperty = BindableProperty.Create("ShowAcceptButton", typeof(bool), typeof(MultipleActionDetail),
            true, BindingMode.OneWay, propertyChanged: OnShowAcceptButtonPropertyChanged);

        private static void OnShowAcceptButtonPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (MultipleActionDetail)bindable;
            control.AcceptButton.IsVisible = (bool)newValue;
            if (!Constants.UIMeasure.DeviceType.IsMts())
            {
                // Same formula as in the close callback and in InizializeVm; the three must stay
                // identical or the top bar will disagree depending on which flag changed last.
                control.TopBar.VisibilityMask = (control.ShowCloseButton ? "1" : "0") + "00" + 
                                                (Constants.UIMeasure.DeviceType.IsLandscapeDevice() ? "0" : "1") + (control.ShowAcceptButton ? "1" : "0");
            }
            // Only the accept flag changes the right margin of Suggestion1, so the margin is
            // recomputed here and not when the close flag changes.
            control.SetTitlePageMargin();
        }

        public bool ShowAcceptButton
        {
            get { return (bool)GetValue(ShowAcceptButtonProperty); }
            set { SetValue(ShowAcceptButtonProperty, value); }
        }
        
        public event EventHandler CloseButtonEvent;
        public event EventHandler AcceptButtonEvent;

        /// <summary>
        /// Removes every child of commandsGrid; AddIconCommands calls it first, so each call
        /// replaces the previous buttons rather than appending.
        /// </summary>
        public void DeleteAllButton()
        {
            commandsGrid.Children.Clear();
        }

        /// <summary>
        /// Places widgets row by row, left to right, in commandsGrid.
        /// </summary>
        public void AddIconCommands(List<IconWidget.IconWidgetView> widgets)
        {
            DeleteAllButton();
            // Six buttons per row on anything but a phone, three on a phone. With eight widgets on
            // a tablet, index 7 goes to row 7/6 = 1, column 7%6 = 1.
            var buttonsCount = (Constants.UIMeasure.DeviceType != DeviceType.mobile) ? 6 : 3;
            for (var i = 0; i < widgets.Count; i++)
            {
                var rows = i / buttonsCount;
                var columns = i % buttonsCount;
                commandsGrid.Children.Add(widgets[i], columns, rows);
            }
            // Exactly one full row (six or three widgets) stays single-row; only a count that
            // spills into a second row switches the layout.
            if (widgets.Count > buttonsCount)
            {
                SetButtonMultiRowsLayout();
            }
        }
        
        /// <summary>
        /// View supplied by the caller for the list area of ListGrid.
        /// </summary>
        public static BindableProperty ContentListProperty = BindableProperty.Create("ContentList", typeof(View), typeof(MultipleActionDetail), null, BindingMode.OneWay, null, OnContentPropertyChanged);


        private static void OnContentPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (MultipleActionDetail)bindable;
            var content = (View)newValue;
            // The view goes into column 1, between the two side columns that OnSizeAllocated
            // narrows on phones.
            control.ListGrid.Children.Add(content, 1, 0);
        }
        public View ContentList
        {
            get { return (View)GetValue(ContentListProperty); }
            set { SetValue(ContentListProperty, value); }
        }
        
        /// <summary>
        /// Defaults to false and the callback runs only on a change, so the normal layout is
        /// whatever the XAML defines until the flag is first set to true.
        /// </summary>
        public static readonly BindableProperty ListGridFullSizeProperty =
            BindableProperty.Create("ListGridFullSize", typeof(bool), typeof(MultipleActionDetail), false, BindingMode.OneWay, null, OnListGridFullSizePropertyChanged);
        private static void OnListGridFullSizePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (MultipleActionDetail)bindable;
            var isFullSize = (bool)newValue;

            // Phones use the portrait variant; every other device type uses the landscape one.
            if (Constants.UIMeasure.DeviceType == DeviceType.mobile)
            {
                SetListGridFullSizeForPortrait(control, isFullSize);
            }
            else
            {
                SetListGridFullSizeForLandscape(control, isFullSize);
            }

        }

        /// <summary>
        /// Landscape variant swaps the footer and content rows instead of removing the footer: in
        /// full size, row 1 becomes the footer row and row 2 takes the remaining space,
        /// commandsGrid leaves ContentGrid and ListGrid spans its two rows.
        /// </summary>
        private static void SetListGridFullSizeForLandscape(MultipleActionDetail self, bool isFullSize)
        {
            var footerRow = new RowDefinition();
            // A fresh row definition bound to FooterHeight is built on each call, so the footer
            // height follows the binding rather than a fixed value.
            footerRow.SetBinding(RowDefinition.HeightProperty, new Binding("FooterHeight"));
            if (isFullSize)
            {
                self.gridContainer.RowDefinitions[1] = footerRow;
                self.gridContainer.RowDefinitions[2] = new RowDefinition { Height = new GridLength(1, GridUnitType.Star) };
                Grid.SetRow(self.ContentGrid, 2);
                Grid.SetRow(self.Footer, 1);
                self.ContentGrid.Children.Remove(self.commandsGrid);
                Grid.SetRow(self.ListGrid, 0);
                Grid.SetRowSpan(self.ListGrid, 2);
            }
            else
            {
                // Whether commandsGrid is still in ContentGrid marks the normal state; clearing
                // the flag when the layout is already normal changes nothing.
                if (!self.ContentGrid.Children.Contains(self.commandsGrid))
                {
                    self.gridContainer.RowDefinitions[2] = footerRow;
                    self.gridContainer.RowDefinitions[1] = new RowDefinition { Height = new GridLength(1, GridUnitType.Star) };
                    Grid.SetRow(self.ContentGrid, 1);
                    Grid.SetRow(self.Footer, 2);
                    self.ContentGrid.Children.Add(self.commandsGrid);
                    Grid.SetRow(self.commandsGrid, 0);
                    Grid.SetRowSpan(self.commandsGrid, 1);
                    Grid.SetRow(self.ListGrid, 1);
                    Grid.SetRowSpan(self.ListGrid, 1);
                }
            }
        }
        /// <summary>
        /// Portrait variant removes the footer and its row outright; gridContainer must hold at
        /// least three rows, because index 2 is removed, and restoring appends a row that lands
        /// back at index 2 only if two rows remain.
        /// </summary>
        private static void SetListGridFullSizeForPortrait(MultipleActionDetail self, bool isFullSize)
        {
            
            var footerRow = new RowDefinition();
            footerRow.SetBinding(RowDefinition.HeightProperty, new Binding("FooterHeight"));
            if (isFullSize)
            {
                self.gridContainer.Children.Remove(self.Footer);
                self.gridContainer.RowDefinitions.RemoveAt(2);
                self.ContentGrid.Children.Remove(self.commandsGrid);
                Grid.SetRow(self.ListGrid, 0);
                Grid.SetRowSpan(self.ListGrid, 2);
            }
            else
            {
                if (!self.ContentGrid.Children.Contains(self.commandsGrid))
                {
                    self.gridContainer.RowDefinitions.Add(footerRow);
                    self.gridContainer.Children.Add(self.Footer);
                    Grid.SetRow(self.Footer, 2);
                    self.ContentGrid.Children.Add(self.commandsGrid);
                    Grid.SetRow(self.commandsGrid, 0);
                    Grid.SetRowSpan(self.commandsGrid, 1);
                    Grid.SetRow(self.ListGrid, 1);
                    Grid.SetRowSpan(self.ListGrid, 1);
                }
            }

        }
        public bool ListGridFullSize
        {
            get { return (bool)GetValue(ListGridFullSizeProperty); }
            set { SetValue(ListGridFullSizeProperty, value); }
        }
        #endregion
        
        /// <summary>
        /// Binding context of the control; it holds the size flag, margin and top-bar settings used
        /// across the layout methods.
        /// </summary>
        private readonly BaseViewModel _viewModel;
        /// <summary>
        /// Width recorded at the first sized layout pass and used by SetTitlePageMargin; it is 0
        /// before then.
        /// </summary>
        private double _width;

        public MultipleActionDetail()
        {
            InitializeComponent();
            // The view model also serves as the source for the FooterHeight bindings made by the
            // full-size helpers.
            BindingContext = _viewModel = new BaseViewModel();
            CloseButton.Clicked += OnCloseButton;
            AcceptButton.Clicked += OnAcceptButton;
            PartialLine.Color = Constants.Colors.GetMainColor();
            
            
            // Each local handler raises its event and then detaches both handlers from both
            // buttons, so only the first click on either button is reported; the top-bar commands
            // set in InizializeVm stay attached.
            void OnCloseButton(object s, EventArgsButtonClicked d)
            {
                CloseButtonEvent?.Invoke(this, null);
                if(CloseButton != null)
                {CloseButton.Clicked -= OnCloseButton;};
                if(AcceptButton != null)
                {AcceptButton.Clicked -= OnAcceptButton;};
            }

            void OnAcceptButton(object s, EventArgsButtonClicked g)
            {
                AcceptButtonEvent?.Invoke(this, null);
                if(CloseButton != null)
                {CloseButton.Clicked -= OnCloseButton;};
                if(AcceptButton != null)
                {AcceptButton.Clicked -= OnAcceptButton;};
            }

            // On MTS devices no top-bar images, commands or mask are set on the view model.
            if (!Constants.UIMeasure.DeviceType.IsMts())
            {
                InizializeVm();
            }
        }

        private void InizializeVm()
        {
            // Runs inside the constructor, before any bound values arrive, so both flags still
            // hold their default true: the mask is "10001" on landscape devices and "10011"
            // otherwise. Later flag changes update TopBar.VisibilityMask directly, not this
            // view-model value.
            _viewModel.TopBarVisibilityMask = (ShowCloseButton ? "1" : "0") + "00" +
                                              (Constants.UIMeasure.DeviceType.IsLandscapeDevice() ? "0" : "1") + (ShowAcceptButton ? "1" : "0");
            _viewModel.TopBarSVGLeftImage = "SS_home_close";
            _viewModel.LeftButtonTopBarTapped = new Command(() =>
            {
                CloseButtonEvent?.Invoke(this, null);
            });

            _viewModel.TopBarSVGRightImage = "SS_home_confirm";
            _viewModel.RightButtonTopBarTapped = new Command(() =>
            {
                AcceptButtonEvent?.Invoke(this, null);
            });
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            // Layout work runs only when both sizes are positive and the view model does not yet
            // report IsSizeSetted; the phone branch removes a grid column each time it runs, so it
            // must not repeat.
            if (base.Width > 0 && base.Height > 0 && !_viewModel.IsSizeSetted)
            {
                _width = width;
                _viewModel.SetSize(base.Width, base.Height);
                // Called after _width is stored, because the tablet margins are percentages of it.
                SetTitlePageMargin();
                if (Constants.UIMeasure.DeviceType == DeviceType.mobile)
                {
                    AbsoluteLayout.SetLayoutBounds(SlContainer, new Xamarin.Forms.Rectangle(0, 0, 1, 1));
                    AbsoluteLayout.SetLayoutFlags(SlContainer, AbsoluteLayoutFlags.All);
                    // Margin is 2% of the width, for example 8 for a 400-wide phone.
                    _viewModel.Margin = (int)(0.02 * width);
                    
                    Suggestion1.VerticalOptions = LayoutOptions.CenterAndExpand;
                    Suggestion1.HorizontalOptions = LayoutOptions.CenterAndExpand;

                    // For a 400-wide phone this gives 8 on the left and 12 on the right.
                    commandsGrid.Padding = new Thickness(width * 0.02, 0, width * 0.03, 0);
                    ListGrid.ColumnDefinitions[0].Width = new GridLength(0.02, GridUnitType.Star);
                    ListGrid.ColumnDefinitions[2].Width = new GridLength(0.02, GridUnitType.Star);

                    // Drops the last column so the three buttons per row fill the grid;
                    // SetFullScreen adds a column back on landscape devices.
                    commandsGrid.ColumnDefinitions.RemoveAt(commandsGrid.ColumnDefinitions.Count-1);

                }
                else
                {
                    // Equal 4% padding from each dimension; a 1280 by 800 area gives 51.2 left and
                    // right and 32 top and bottom.
                    commandsGrid.Padding = new Thickness(width * 0.04,
                        height * 0.04,
                        width * 0.04,
                        height * 0.04);
                }
            }
        }

        /// <summary>
        /// With the accept button shown, the right margin leaves room for it: 9% of _width on 4:3
        /// tablets (about 92 for 1024), 8.5% on 16:9 tablets and the plain margin on MTS; other
        /// device types keep their earlier margin.
        /// </summary>
        private void SetTitlePageMargin()
        {
            if (ShowAcceptButton)
            {
                if (Constants.UIMeasure.DeviceType == DeviceType.tablet4_3)
                {
                    Suggestion1.Margin = new Thickness() { Left = _viewModel.Margin, Right = _width * 0.09 };
                }
                if (Constants.UIMeasure.DeviceType == DeviceType.tablet16_9)
                {

                    Suggestion1.Margin = new Thickness() { Left = _viewModel.Margin, Right = _width * 0.085 };
                }
                if (Constants.UIMeasure.DeviceType.IsMts())
                {
                    Suggestion1.Margin = new Thickness()
                        {Left = _viewModel.Margin, Right = _viewModel.Margin};
                }
            }
            else
            {
                Suggestion1.Margin = new Thickness() { Left = _viewModel.Margin, Right = _viewModel.Margin };
            }
        }
        
        /// <summary>
        /// Layout changes are queued on the main thread, so this can be called from any thread.
        /// </summary>
        public void SetFullScreen()
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                AbsoluteLayout.SetLayoutBounds(SlContainer, new Xamarin.Forms.Rectangle(0, 0, 1, 1));
                AbsoluteLayout.SetLayoutFlags(SlContainer, AbsoluteLayoutFlags.All);
                PartialLine.IsVisible = false;
                if (Constants.UIMeasure.DeviceType.IsLandscapeDevice())
                {
                    ListGrid.Margin = new Thickness(0.13 * Constants.UIMeasure.DeviceWidth, 0);
                    commandsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                }

                if (!Constants.UIMeasure.DeviceType.IsMts())
                {
                    Suggestion1.IsVisible = false;
                    var topBarMask = TopBar.VisibilityMask ;
                    // Keeps the close and accept characters and forces "100" in between, so
                    // "10001" becomes "11001"; the mask must already hold at least five
                    // characters.
                    TopBar.VisibilityMask = topBarMask[0] + "100" + topBarMask[4];
                }
            });
        }

        /// <summary>
        /// ContentGrid spans two rows of its parent, and its own rows are split 70/30 on MTS
        /// devices and 55/45 elsewhere to fit the second row of buttons.
        /// </summary>
        public void SetButtonMultiRowsLayout()
        {
            Grid.SetRowSpan(ContentGrid, 2);
            if (Constants.UIMeasure.DeviceType.IsMts())
            {
                ContentGrid.RowDefinitions[0] = new RowDefinition { Height = new GridLength(0.7, GridUnitType.Star) };
                ContentGrid.RowDefinitions[1] = new RowDefinition { Height = new GridLength(0.3, GridUnitType.Star) };
            }
            else
            {
                ContentGrid.RowDefinitions[0] = new RowDefinition { Height = new GridLength(0.55, GridUnitType.Star) };
                ContentGrid.RowDefinitions[1] = new RowDefinition { Height = new GridLength(0.45, GridUnitType.Star) };
            }
        }
    }
}
