/*
 * Drives a bottom panel for an energy chart: a scrolling collection of colored icons, a round
 * open/close button, and two rows of round buttons for picking a phase (F1, F2, F3, Tot) and a
 * period (day, week, month, year). Selection is stored in the buttons themselves: a yellow icon
 * background marks the chosen button, and ViewSelectedPhase and ViewSelectedDay read that color
 * back to decide what to show. Each row works as a two-tap picker. Collapsed, it shows the chosen
 * button; a first click expands it to every allowed choice; a second click marks the tapped one,
 * raises PhaseTapped or PeriodTapped and collapses the row. SubscribeAllButtons attaches the click
 * handlers and UnsubscribeAllButtons removes them, while Dispose detaches only the round button's
 * Tapped handler.
 */
namespace Widgets.CommonLandscapeView.Energy.View
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using ByMeLib.Helper;
    using ByMeLib.Resx;
    using static ByMeLib.TelemetryConstants;
    using CustomButton;
    using Widgets.ByMeCollectionView;
    using Widgets.VideoCallElement;
    using Xamarin.Essentials;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EnergyBottomPanel : ByMeContentView
    {
        public const int MaxNumberOfElementsPerPage = 12;

        /// <summary>
        /// Bindable backing for ItemsSource; each new list is forwarded to CollectionView by
        /// OnItemsSourceChanged.
        /// </summary>
        private static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create(
                "ItemsSource",
                typeof(List<IconWidgetColored>),
                typeof(EnergyBottomPanel),
                default(List<IconWidgetColored>),
                BindingMode.TwoWay,
                propertyChanged: OnItemsSourceChanged);

        /// <summary>
        /// Defaults to true. The value is applied to CircularButton when it changes and again
        /// whenever a button row collapses, while an expanded row hides the button regardless.
        /// </summary>
        public static readonly BindableProperty IsOpenButtonVisibleProperty = BindableProperty.Create(
            nameof(IsOpenButtonVisible),
            typeof(bool),
            typeof(EnergyBottomPanel),
            true,
            BindingMode.TwoWay,
            propertyChanged: OnIsOpenButtonVisibleChanged);

        /// <summary>
        /// Phases that may be offered. Null by default, so reads of it rely on the short-circuit
        /// and null checks in ViewSelectedPhase; a new list re-runs the collapsed phase layout.
        /// </summary>
        private static readonly BindableProperty PhasesEnabledProperty = BindableProperty.Create(
            nameof(PhasesEnabled),
            typeof(List<Phase>),
            typeof(EnergyBottomPanel),
            default(List<Phase>),
            BindingMode.TwoWay,
            propertyChanged: OnPhasesEnabledChanged);

        /// <summary>
        /// True while the panel is open, which hides both button layouts and lets CollectionView
        /// scroll.
        /// </summary>
        private bool _isPanelOpen;

        /// <summary>
        /// Whether the phase row is expanded. Flipped only by PhaseButton_Clicked, so collapsing
        /// the row through CircularButton_Tapped or a PhasesEnabled change leaves it as is, and the
        /// next click then takes the select path.
        /// </summary>
        private bool ClickedPanelPhase;

        /// <summary>
        /// Whether the period row is expanded; flipped on every period click.
        /// </summary>
        private bool ClickedPanelDay;

        public EnergyBottomPanel()
        {
            this.InitializeComponent();
            this._isPanelOpen = false;
            // The panel starts closed with this icon, and CircularButton_Tapped swaps between it
            // and the open icon on each toggle.
            this.CircularButton.IconCategory = "SS_system bar_meno";
            this.CircularButton.Tapped += this.CircularButton_Tapped;

            this.InitializeButtons();
            // If no button is yellow yet, the phase row stays hidden unless PhasesEnabled has
            // items, while the period row falls back to Day as selected.
            this.ViewSelectedPhase(false);
            this.ViewSelectedDay(false);
        }

        public event EventHandler<PanelEventArgs> ButtonTapped;
        public event EventHandler<Period> PeriodTapped;
        public event EventHandler<Phase> PhaseTapped;

        /// <summary>
        /// Settable from outside, but the getter is private and is read only by
        /// OnItemsSourceChanged.
        /// </summary>
        public List<IconWidgetColored> ItemsSource
        {
            private get => (List<IconWidgetColored>)this.GetValue(EnergyBottomPanel.ItemsSourceProperty);
            set => this.SetValue(EnergyBottomPanel.ItemsSourceProperty, value);
        }

        public bool IsOpenButtonVisible
        {
            get => (bool)this.GetValue(EnergyBottomPanel.IsOpenButtonVisibleProperty);
            set => this.SetValue(EnergyBottomPanel.IsOpenButtonVisibleProperty, value);
        }

        public List<Phase> PhasesEnabled
        {
            private get => (List<Phase>)this.GetValue(EnergyBottomPanel.PhasesEnabledProperty);
            set => this.SetValue(EnergyBottomPanel.PhasesEnabledProperty, value);
        }

        private void InitializeButtons()
        {
            this.FirstPhaseButton.IconCategory = "SS_energy_graf_F1";
            this.SecondPhaseButton.IconCategory = "SS_energy_graf_F2";
            this.ThirdPhaseButton.IconCategory = "SS_energy_graf_F3";
            this.AllPhaseButton.IconCategory = "SS_energy_graf_Tot";
            // A language name containing "it" picks the giorno/sett/anno icons, and month uses the
            // same icon in both branches. PeriodButton_Clicked accepts the names from both sets,
            // so either choice works there.
            if (Languages.CurrentLanguage.Name.Contains("it"))
            {
                this.DayButton.IconCategory = "SS_energy_graf_giorno";
                this.WeekButton.IconCategory = "SS_energy_graf_sett";
                this.MonthButton.IconCategory = "SS_energy_graf_mese";
                this.YearButton.IconCategory = "SS_energy_graf_anno";
            }
            else
            {
                this.DayButton.IconCategory = "SS_energy_graf_day";
                this.WeekButton.IconCategory = "SS_energy_graf_week";
                this.MonthButton.IconCategory = "SS_energy_graf_mese";
                this.YearButton.IconCategory = "SS_energy_graf_year";
            }
        }

        private void Icon_Tapped(object sender, EventArgsIconColoredTapped e)
        {
        }

        private void CircularButton_Tapped(object sender, EventArgsButtonClicked e)
        {
            // Raised before the toggle, so the event carries the open state as it was at the
            // moment of the tap, false when the panel was closed.
            this.ButtonTapped?.Invoke(this, new PanelEventArgs(this._isPanelOpen, false));
            if (this._isPanelOpen)
            {
                // Closing shows both layouts again and re-applies the collapsed phase layout;
                // ViewSelectedDay is not re-run here.
                this._isPanelOpen = false;
                this.CircularButton.IconCategory = "SS_system bar_meno";
                this.BottomButtonLayout.IsVisible = true;
                this.TopButtonLayout.IsVisible = true;
                this.ViewSelectedPhase(false);
            }
            else
            {
                this._isPanelOpen = true;
                this.CircularButton.IconCategory = "SS_system bar_piu";
                this.BottomButtonLayout.IsVisible = false;
                this.TopButtonLayout.IsVisible = false;
            }

            // Scrolling follows the open state and is enabled only while the panel is open.
            this.CollectionView.IsScrollEnabled = this._isPanelOpen;
        }

        /// <summary>
        /// With viewAll false, the phase buttons collapse to the selected one. With true, every
        /// enabled phase is shown, BottomButtonLayout is widened over columns 1 and 2, and
        /// TopButtonLayout and CircularButton are hidden.
        /// </summary>
        private void ViewSelectedPhase(bool viewAll)
        {
            if (viewAll is false)
            {
                // Each && short-circuits, so PhasesEnabled is read only for a button that is
                // already yellow; a phase shows only when it is both selected and enabled.
                this.AllPhaseButton.IsVisible = this.AllPhaseButton.IconBackgroundColor == UIHelper.Yellow &&
                                                this.PhasesEnabled.Contains(Phase.Global);
                this.FirstPhaseButton.IsVisible = this.FirstPhaseButton.IconBackgroundColor == UIHelper.Yellow &&
                                                  this.PhasesEnabled.Contains(Phase.L1);
                this.SecondPhaseButton.IsVisible = this.SecondPhaseButton.IconBackgroundColor == UIHelper.Yellow &&
                                                   this.PhasesEnabled.Contains(Phase.L2);
                this.ThirdPhaseButton.IsVisible = this.ThirdPhaseButton.IconBackgroundColor == UIHelper.Yellow &&
                                                  this.PhasesEnabled.Contains(Phase.L3);
                // Fallback when no phase button is visible: Tot becomes visible and selected.
                // Example: selection F2, PhasesEnabled changed to [Global, L1]; F2 is hidden,
                // nothing else is yellow, so Tot is shown and made yellow. The ?. check keeps a
                // null or empty list from taking this path, which leaves all four hidden.
                if (this.AllPhaseButton.IsVisible is false &&
                    this.FirstPhaseButton.IsVisible is false &&
                    this.SecondPhaseButton.IsVisible is false &&
                    this.ThirdPhaseButton.IsVisible is false &&
                    this.PhasesEnabled?.Any() == true)
                {
                    this.AllPhaseButton.IsVisible = true;
                    this.AllPhaseButton.IconBackgroundColor = UIHelper.Yellow;
                    this.AllPhaseButton.IconColor = Color.Black;
                }

                this.TopButtonLayout.IsVisible = true;
                this.CircularButton.IsVisible = this.IsOpenButtonVisible;
                // The collapsed layout puts BottomButtonLayout back in column 2 alone, undoing the
                // two-column span set when expanded.
                Grid.SetColumn(this.BottomButtonLayout, 2);
                Grid.SetColumnSpan(this.BottomButtonLayout, 1);
            }
            else
            {
                // Expanded: each enabled phase is visible whether selected or not.
                this.AllPhaseButton.IsVisible = this.PhasesEnabled.Contains(Phase.Global);
                this.FirstPhaseButton.IsVisible = this.PhasesEnabled.Contains(Phase.L1);
                this.SecondPhaseButton.IsVisible = this.PhasesEnabled.Contains(Phase.L2);
                this.ThirdPhaseButton.IsVisible = this.PhasesEnabled.Contains(Phase.L3);
                this.TopButtonLayout.IsVisible = false;
                this.CircularButton.IsVisible = false;
                Grid.SetColumn(this.BottomButtonLayout, 1);
                Grid.SetColumnSpan(this.BottomButtonLayout, 2);
            }
        }

        /// <summary>
        /// Follows the same collapse/expand scheme as ViewSelectedPhase for the period row, without
        /// an enabled list. Expanding stretches TopButtonLayout over two columns and hides
        /// BottomButtonLayout and CircularButton.
        /// </summary>
        private void ViewSelectedDay(bool viewAll)
        {
            if (viewAll is false)
            {
                this.DayButton.IsVisible = this.DayButton.IconBackgroundColor == UIHelper.Yellow;
                this.WeekButton.IsVisible = this.WeekButton.IconBackgroundColor == UIHelper.Yellow;
                this.MonthButton.IsVisible = this.MonthButton.IconBackgroundColor == UIHelper.Yellow;
                this.YearButton.IsVisible = this.YearButton.IconBackgroundColor == UIHelper.Yellow;
                // If no period is yellow, Day becomes the selected and visible period, so the
                // collapsed row is never empty.
                if (this.YearButton.IsVisible is false &&
                    this.MonthButton.IsVisible is false &&
                    this.WeekButton.IsVisible is false &&
                    this.DayButton.IsVisible is false)
                {
                    this.DayButton.IsVisible = true;
                    this.DayButton.IconBackgroundColor = UIHelper.Yellow;
                    this.DayButton.IconColor = Color.Black;
                }

                this.BottomButtonLayout.IsVisible = true;
                this.CircularButton.IsVisible = this.IsOpenButtonVisible;
                Grid.SetColumnSpan(this.TopButtonLayout, 1);
            }
            else
            {
                this.DayButton.IsVisible = true;
                this.YearButton.IsVisible = true;
                this.MonthButton.IsVisible = true;
                this.WeekButton.IsVisible = true;
                this.BottomButtonLayout.IsVisible = false;
                this.CircularButton.IsVisible = false;
                Grid.SetColumnSpan(this.TopButtonLayout, 2);
            }
        }

        /// <summary>
        /// Pushes the list through the property getter into CollectionView.ItemsSource; a null
        /// value is passed on as well.
        /// </summary>
        private static void OnItemsSourceChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (EnergyBottomPanel)bindable;
            control.CollectionView.ItemsSource = control.ItemsSource;
        }

        private static void OnIsOpenButtonVisibleChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (EnergyBottomPanel)bindable;
            control.CircularButton.IsVisible = control.IsOpenButtonVisible;
        }

        /// <summary>
        /// Re-applies the collapsed phase layout, so buttons for phases no longer enabled
        /// disappear.
        /// </summary>
        private static void OnPhasesEnabledChanged(BindableObject bindable, object oldValue, object newValue) =>
            ((EnergyBottomPanel)bindable).UpdateEnablePhase();

        private void UpdateEnablePhase() => this.ViewSelectedPhase(false);

        /// <summary>
        /// Removes the handler added in the constructor; phase and period click handlers are
        /// removed by UnsubscribeAllButtons.
        /// </summary>
        public override void Dispose() =>
            this.CircularButton.Tapped -= this.CircularButton_Tapped;

        /// <summary>
        /// Pairs with UnsubscribeAllButtons. All four phase buttons share PhaseButton_Clicked and
        /// all four period buttons share PeriodButton_Clicked, and each handler tells its buttons
        /// apart by IconCategory.
        /// </summary>
        public void SubscribeAllButtons()
        {
            this.FirstPhaseButton.Clicked += this.PhaseButton_Clicked;
            this.SecondPhaseButton.Clicked += this.PhaseButton_Clicked;
            this.ThirdPhaseButton.Clicked += this.PhaseButton_Clicked;
            this.AllPhaseButton.Clicked += this.PhaseButton_Clicked;
            
            this.DayButton.Clicked += this.PeriodButton_Clicked;
            this.WeekButton.Clicked += this.PeriodButton_Clicked;
            this.MonthButton.Clicked += this.PeriodButton_Clicked;
            this.YearButton.Clicked += this.PeriodButton_Clicked;
        }

        public void UnsubscribeAllButtons()
        {
            this.FirstPhaseButton.Clicked -= this.PhaseButton_Clicked;
            this.SecondPhaseButton.Clicked -= this.PhaseButton_Clicked;
            this.ThirdPhaseButton.Clicked -= this.PhaseButton_Clicked;
            this.AllPhaseButton.Clicked -= this.PhaseButton_Clicked;
            
            this.DayButton.Clicked -= this.PeriodButton_Clicked;
            this.WeekButton.Clicked -= this.PeriodButton_Clicked;
            this.MonthButton.Clicked -= this.PeriodButton_Clicked;
            this.YearButton.Clicked -= this.PeriodButton_Clicked;
        }

        /// <summary>
        /// Two-step picker. Example with PhasesEnabled [L1, L2, L3]: the first click expands the
        /// row (flag false to true), and the second click selects and collapses it (true to false).
        /// With one enabled phase the count check fails, so every click selects directly and the
        /// flag just alternates.
        /// </summary>
        private void PhaseButton_Clicked(object sender, EventArgsButtonClicked e)
        {
            if (this.ClickedPanelPhase is false && this.PhasesEnabled.Count > 1) //Se è da venire aperto
            {
                this.ViewSelectedPhase(true);
            }
            else
            {
                // The reset is requested before the selection below, so when
                // ViewSelectedPhase(false) reads the colors, the tapped button is the only yellow
                // one.
                this.UnSelectAllPhaseButtons();
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    if (sender is CircularButton button)
                    {
                        // The tapped button is matched by the icon names set in InitializeButtons.
                        // A sender that matches none raises no event, and the collapse below then
                        // falls back to Tot when the list is non-empty.
                        if (button.IconCategory == "SS_energy_graf_F1")
                        {
                            this.SetStateCircularButton(this.FirstPhaseButton, true);
                            this.PhaseTapped?.Invoke(this, Phase.L1);
                        }
                        else if (button.IconCategory == "SS_energy_graf_F2")
                        {
                            this.SetStateCircularButton(this.SecondPhaseButton, true);
                            this.PhaseTapped?.Invoke(this, Phase.L2);
                        }
                        else if (button.IconCategory == "SS_energy_graf_F3")
                        {
                            this.SetStateCircularButton(this.ThirdPhaseButton, true);
                            this.PhaseTapped?.Invoke(this, Phase.L3);
                        }
                        else if (button.IconCategory == "SS_energy_graf_Tot")
                        {
                            this.SetStateCircularButton(this.AllPhaseButton, true);
                            this.PhaseTapped?.Invoke(this, Phase.Global);
                        }
                    }

                    this.ViewSelectedPhase(false);
                });
            }

            // Toggled on both paths, so it alternates between expanded and collapsed.
            this.ClickedPanelPhase = !this.ClickedPanelPhase;
        }

        /// <summary>
        /// Clears the selected look from all four phase buttons on the main thread.
        /// </summary>
        private void UnSelectAllPhaseButtons() =>
            MainThread.BeginInvokeOnMainThread(() =>
            {
                this.SetStateCircularButton(this.AllPhaseButton, false);
                this.SetStateCircularButton(this.ThirdPhaseButton, false);
                this.SetStateCircularButton(this.SecondPhaseButton, false);
                this.SetStateCircularButton(this.FirstPhaseButton, false);
            });

        /// <summary>
        /// Works like PhaseButton_Clicked but has no count check, so the first click on a collapsed
        /// row always expands it.
        /// </summary>
        private void PeriodButton_Clicked(object sender, EventArgsButtonClicked e)
        {
            if (this.ClickedPanelDay is false)
            {
                this.ViewSelectedDay(true);
            }
            else
            {
                this.UnselectAllPeriodButtons();
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    var button = (CircularButton)sender;
                    // Both language variants of each icon name are accepted, so the match works
                    // whichever set InitializeButtons chose.
                    if (button.IconCategory == "SS_energy_graf_giorno" || button.IconCategory == "SS_energy_graf_day")
                    {
                        this.SetStateCircularButton(this.DayButton, true);
                        this.PeriodTapped?.Invoke(this, Period.Day);
                    }
                    else if (button.IconCategory == "SS_energy_graf_sett" || button.IconCategory == "SS_energy_graf_week")
                    {
                        this.SetStateCircularButton(this.WeekButton, true);
                        this.PeriodTapped?.Invoke(this, Period.Week);
                    }
                    else if (button.IconCategory == "SS_energy_graf_mese" || button.IconCategory == "SS_energy_graf_mese")
                    {
                        this.SetStateCircularButton(this.MonthButton, true);
                        this.PeriodTapped?.Invoke(this, Period.Month);
                    }
                    else if (button.IconCategory == "SS_energy_graf_anno" || button.IconCategory == "SS_energy_graf_year")
                    {
                        this.SetStateCircularButton(this.YearButton, true);
                        this.PeriodTapped?.Invoke(this, Period.Year);
                    }

                    // Collapses the period row after the selection; if no name matched, Day
                    // becomes selected by the fallback.
                    this.ViewSelectedDay(false);
                });
            }

            this.ClickedPanelDay = !this.ClickedPanelDay;
        }

        private void UnselectAllPeriodButtons() =>
            MainThread.BeginInvokeOnMainThread(() =>
            {
                this.SetStateCircularButton(this.YearButton, false);
                this.SetStateCircularButton(this.MonthButton, false);
                this.SetStateCircularButton(this.WeekButton, false);
                this.SetStateCircularButton(this.DayButton, false);
            });

        /// <summary>
        /// A yellow background with a black icon marks the selected button, and gray with white
        /// marks the others. The yellow color is the state that ViewSelectedPhase and
        /// ViewSelectedDay test, so changing it here also changes the selection logic.
        /// </summary>
        private void SetStateCircularButton(CircularButton button, bool isActive)
        {
            if (isActive is true)
            {
                button.IconBackgroundColor = UIHelper.Yellow;
                button.IconColor = Color.Black;
            }
            else
            {
                button.IconBackgroundColor = UIHelper.IconGrayBackground;
                button.IconColor = Color.White;
            }
        }
    }
}
