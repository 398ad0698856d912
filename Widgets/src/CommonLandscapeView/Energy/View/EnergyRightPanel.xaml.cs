using System;
using System.Collections.Generic;
using System.Linq;
using ByMeLib;
using static ByMeLib.Constants;
using Widgets.CustomButton;
using Widgets.VideoCallElement;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Widgets.CommonLandscapeView.Energy.View
{
    /// <summary>
    /// Side panel of the energy tiles: a RightPanelGrid a page, swiped only while the panel is
    /// open, and the round button that opens and closes it (the page moves the panel).
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EnergyRightPanel : ByMeContentView
    {
        private static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create(
                "ItemsSource",
                typeof(List<IconWidgetColored>),
                typeof(EnergyRightPanel),
                default(List<IconWidgetColored>),
                BindingMode.TwoWay,
                propertyChanged: OnItemsSourceChanged);

        public static readonly BindableProperty IsOpenButtonVisibleProperty = BindableProperty.Create(
            nameof(IsOpenButtonVisible),
            typeof(bool),
            typeof(EnergyRightPanel),
            true,
            BindingMode.TwoWay,
            propertyChanged: OnIsOpenButtonVisibleChanged);

        private bool _isPanelOpen;

        public EnergyRightPanel()
        {
            InitializeComponent();
            CircularButton.IconCategory = "SS_system bar_piu";
            CircularButton.Tapped += CircularButton_Tapped;
        }

        public event EventHandler<PanelEventArgs> ButtonTapped;

        public List<IconWidgetColored> ItemsSource
        {
            private get => (List<IconWidgetColored>)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public bool IsOpenButtonVisible
        {
            get => (bool)GetValue(IsOpenButtonVisibleProperty);
            set => SetValue(IsOpenButtonVisibleProperty, value);
        }

        /// <summary>
        /// Like the bottom panel, the event carries the state before the toggle.
        /// </summary>
        private void CircularButton_Tapped(object sender, EventArgsButtonClicked e)
        {
            ButtonTapped?.Invoke(this, new PanelEventArgs(_isPanelOpen));
            _isPanelOpen = !_isPanelOpen;
            CircularButton.IconCategory = _isPanelOpen ? "SS_system bar_meno" : "SS_system bar_piu";
            Carousel.IsSwipeEnabled = _isPanelOpen;
        }

        /// <summary>
        /// One page holds what a RightPanelGrid shows: 9 tiles on phones, 12 elsewhere.
        /// </summary>
        private static void OnItemsSourceChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (EnergyRightPanel)bindable;
            var perPage = UIMeasure.DeviceType == DeviceType.Phone
                ? (RightPanelGrid.NumberOfColumns - 1) * RightPanelGrid.NumberOfRows
                : RightPanelGrid.NumberOfColumns * RightPanelGrid.NumberOfRows;
            var items = control.ItemsSource ?? new List<IconWidgetColored>();
            control.Carousel.ItemsSource = Enumerable.Range(0, (items.Count + perPage - 1) / perPage)
                .Select(page => items.Skip(page * perPage).Take(perPage).ToList())
                .ToList();
        }

        private static void OnIsOpenButtonVisibleChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (EnergyRightPanel)bindable;
            control.CircularButton.IsVisible = control.IsOpenButtonVisible;
        }

        public override void Dispose() =>
            CircularButton.Tapped -= CircularButton_Tapped;
    }
}
