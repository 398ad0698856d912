/*
 * Drives one step of a scenery wizard where the user first picks alarm areas and then the alarm
 * events that should start the scene. The constructor fills both lists before any input arrives:
 * two fixed area entries with ids 0 and 1 plus one per database activator, then one event button
 * per supported event code, each labelled with the other sceneries already bound to it. Only one
 * list is visible at a time, and ShowAreasList and ShowEventsList also switch
 * ParentModel.CanSendByAlarmActivators. Taps on either list are forwarded through
 * NotifySaiActivatorButtonSelected and NotifySaiEventActivatorButtonSelected.
 * SetSelectedActivators replays a saved selection through the same tap handlers, and the layout is
 * sized once, on the first allocation with a real size.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ByMeLib.Database;
using Realms;
using ByMeLib.ExtensionsAndUtils;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SkiaSharp.Views.Forms;
using ByMeLib;
using static ByMeLib.Constants;
using Comm.IPConnector.RequestArgs;
using Comm.Log;
using Widgets.CommonLandscapeView.SceneryWizardLandscape.Phases.ViewModel;
using Widgets.Common;
using Widgets.CustomListView;
using static ByMeLib.ExtensionsAndUtils.ByMeLibUtils;
using static ByMeLib.Helper.UIHelper;
using static ByMeLib.Constants.UIMeasure;
using static ByMeLib.Constants.DeviceInfoMobile;
using ByMeLib.DataModel;
using Resx = ByMeLib.Resx;
using DeviceType = ByMeLib.DeviceType;

namespace Widgets.CommonLandscapeView.SceneryWizardLandscape.Phases.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ByAlarmPhase : ByMeContentView, ISceneryWizardPhase
    {
        /// <summary>
        /// Bound as BindingContext, so the title, suggestion text, sizes and both button
        /// collections reach the XAML through it.
        /// </summary>
        private readonly ByAlarmPhaseViewModel _viewModel;
        /// <summary>
        /// Used only to build the title text.
        /// </summary>
        private readonly int _numberOfPages;
        /// <summary>
        /// Compared as a string against each scenery's Idsf so that the scene being edited is left
        /// out of conflict names.
        /// </summary>
        private readonly string _sceneId;
        /// <summary>
        /// Only created on MTS devices, so it stays null elsewhere and Dispose has to check it.
        /// </summary>
        private readonly TapGestureRecognizer _pageTap;

        public SceneryWizardModel ParentModel { get; set; }

        public int SceneryPhaseOrder { get; set; }

        public event EventHandler<EventArgSaiActivatorList> NotifySaiActivatorButtonSelected;
        public event EventHandler<EventArgSaiEventActivatorList> NotifySaiEventActivatorButtonSelected;

        public ByAlarmPhase(string sceneId, int numberOfPages = 5)
        {
            InitializeComponent();
            _viewModel = new ByAlarmPhaseViewModel();
            this.BindingContext = _viewModel;
            // The title prefix in InitViewModel is a separate literal "6", so the two must be
            // changed together.
            SceneryPhaseOrder = 6;
            _sceneId = sceneId;
            _numberOfPages = numberOfPages;
            if (UIMeasure.DeviceType.IsMts())
            {
                // A tap anywhere on MainLayout hides the keyboard and restores immersive mode.
                _pageTap = new TapGestureRecognizer();
                _pageTap.Tapped += PageTap_Tapped;
                MainLayout.GestureRecognizers.Add(_pageTap);
            }
            // The areas list must be built before the events list, because CreateEventsList reads
            // the area buttons' ids to look up existing bindings.
            CreateAreasList();
            CreateEventsList();
            // With first set, the suggestion text is not touched here; InitViewModel sets it just
            // after, and ParentModel is still null at this point.
            ShowAreasList(first: true);
            InitViewModel();
        }

        private void InitViewModel()
        {
            // Only mts4 overrides the title size; other devices keep the view model default.
            if (UIMeasure.DeviceType == DeviceType.mts4)
            {
                _viewModel.TitleSize = (int)LargeFontSize_Default;
            }

            // The title is a concatenation of coloured HTML fragments: the yellow step number,
            // then resource text, the page count and more resource text. With numberOfPages 5, the
            // white "5" sits between the two resource strings.
            _viewModel.TitleText = Colors.HtmlYellowFont("6") + Colors.HtmlWhiteFont(Resx.AppResources.ByAlarmPhaseScenery_1)
                + Colors.HtmlWhiteFont(_numberOfPages.ToString()) + Colors.HtmlWhiteFont(Resx.AppResources.ByAlarmPhaseScenery_2);

            // This is the same text GetAreasSuggestion returns, which is why ShowAreasList can
            // skip it on the first call.
            _viewModel.SuggestionText = Colors.HtmlWhiteFont(Resx.AppResources.ByAlarmPhaseSuggestion_1)
                + Colors.HtmlBlueFont(Resx.AppResources.ByAlarmPhaseSuggestion_2) + Colors.HtmlWhiteFont(Resx.AppResources.ByAlarmPhaseSuggestion_3);

        }

        private void CreateAreasList()
        {
            // The two fixed entries take ids 0 and 1. SetSelectedActivators finds them by these
            // ids, and SelectedAreasOption tells them apart by button type.
            _viewModel.SaiAreasActivatorButtons.Add(new SaiActivatorControlButton
                (Resx.AppResources.NoWantPhysicButton, 0, SaiActivatorButtonType.NoButtonType, ""));
            _viewModel.SaiAreasActivatorButtons.Add(new SaiActivatorControlButton
                (Resx.AppResources.SceneryAllByAlarmAreas, 1, SaiActivatorButtonType.AllAreaKey, ""));

            // The realm is opened for this query only and disposed once the buttons are built, so
            // each button copies the title and id it needs.
            var realm = ByMeRealmProvider.GetRealm();
            var sceneActivatorDataList = Queries.GetSaiSceneActivators(realm).ToList();
            foreach (var activatorData in sceneActivatorDataList)
            {
                var btn = new SaiActivatorControlButton(activatorData.Title, activatorData.Idsf, SaiActivatorButtonType.AreaKey, "");
                _viewModel.SaiAreasActivatorButtons.Add(btn);
            }
            realm.TryDispose();

            AreasListResult.ItemsSource = _viewModel.SaiAreasActivatorButtons;
            // The handler is attached after ItemsSource is set, so filling the list does not raise
            // selection callbacks.
            AreasListResult.ItemTapped += SelectedAreasOption;
        }

        public void ShowAreasList(bool first = false)
        {
            // Hiding the events list means no event is chosen, so sending activators is disabled
            // until an area option turns it back on.
            if (ParentModel != null)
            {
                ParentModel.CanSendByAlarmActivators = false;
            }

            if (!first)
            {
                _viewModel.SuggestionText = GetAreasSuggestion();
            }

            AreasListResult.IsVisible = true;
            EventsListResult.IsVisible = false;
        }

        private void CreateEventsList()
        {
            var realm = ByMeRealmProvider.GetRealm();
            foreach (var ev in GetEventsList())
            {
                string sceneName = string.Empty;
                // Despite the name, this holds the ids of every area button, including the fixed 0
                // and 1 entries, not just the selected ones. It is a lazy query that runs again
                // for each Contains call below.
                var areasSelected = _viewModel.SaiAreasActivatorButtons.Select(a => (a as SaiActivatorControlButton)?.ActivatorId);

                // All scenery activators are loaded into memory before filtering, so Contains runs
                // on a list rather than inside a realm query. Only those on a listed area with
                // this exact event code are kept.
                var sceneryActivatorList = Queries.GetAllSceneryActivator(realm).ToList()
                    .Where(s => areasSelected.Contains(s.Idsf) && s.Sfetype == ev)
                    .ToList();
                // The result is empty when no other scenery uses this event on these areas;
                // otherwise it is a comma-separated list of names.
                sceneName = GetSceneryName(sceneryActivatorList);

                _viewModel.SaiEventsActivatorButtons.Add(new SaiActivatorEventControlButton(ev, sceneName));
            }

            EventsListResult.ItemsSource = _viewModel.SaiEventsActivatorButtons;
            // The realm is disposed only after the loop, since every GetAllSceneryActivator call
            // above reuses it.
            EventsListResult.ItemTapped += SelectedEventsOption;
            realm.TryDispose();
        }

        private List<string> GetEventsList()
        {
            var realm = ByMeRealmProvider.GetRealm();

            // The set of arm and partial events offered depends on whether any activator has the
            // Seldatix2 type. The disarm and alarm events are always included.
            var isMod2 = Queries.GetSaiSceneActivators(realm).Any(sf => sf.Sstype == "SS_SceneActivator_Seldatix2");
            // The order of the list is the order the buttons appear: disarm first, then the arm
            // variants, then the four alarm events.
            var eventsSourceList = new List<string> { "SFE_Cmd_AreaDis_ActiveScene" };
            if (isMod2)
            {
                eventsSourceList.AddRange(new List<string>
                {
                    "SFE_Cmd_AreaParA_ActiveScene",
                    "SFE_Cmd_AreaParB_ActiveScene",
                    "SFE_Cmd_AreaParC_ActiveScene",
                    "SFE_Cmd_AreaParD_ActiveScene",
                    "SFE_Cmd_AreaTotal_ActiveScene",
                });
            }
            else
            {
                eventsSourceList.AddRange(new List<string>
                {
                    "SFE_Cmd_AreaOn_ActiveScene",
                    "SFE_Cmd_AreaInt_ActiveScene",
                    "SFE_Cmd_AreaPar_ActiveScene",
                });
            }

            eventsSourceList.AddRange(new List<string>
            {
                "SFE_Cmd_AreaAlarm_ActiveScene",
                "SFE_Cmd_AreaAlarmMemory_ActiveScene",
                "SFE_Cmd_AreaAlarmMemoryReset_ActiveScene",
                "SFE_Cmd_AreaAlarmReset_ActiveScene",
            });

            realm.TryDispose();
            return eventsSourceList;
        }

        /// <summary>
        /// Opens its own realm, separate from the caller's, because it queries sceneries and not
        /// activators.
        /// </summary>
        private string GetSceneryName(List<SceneryActivator> areaSelectedActivators)
        {
            var realm = ByMeRealmProvider.GetRealm();
            string sceneName = "";
            // An empty activator list skips the query and returns "", so events with no bindings
            // get no scenery label.
            if (areaSelectedActivators.Count > 0)
            {
                sceneName = Queries.GetSceneries(realm, true).ToList()
                    .Where(s =>
                    {
                        var insertActivator = false;
                        // For example, with sceneries 7 and 9, _sceneId "7", and scenery 9 listing
                        // one of the given activators, the result is the single name of scenery 9.
                        // Two matches would give "Name9,Name10" after the trailing comma is
                        // trimmed.
                        if (s.Idsf.ToString() != _sceneId)
                        {
                            foreach (var activator in areaSelectedActivators)
                            {
                                // One matching activator is enough, so the loop breaks on the
                                // first hit.
                                if (s.Activatorlist.Contains(activator))
                                {
                                    insertActivator = true;
                                    break;
                                }
                            }
                        }
                        return insertActivator;
                    })
                    .Aggregate(seed: "", func: (current, scenery) => current + scenery.Name + ",")
                    .TrimEnd(',');
            }
            realm.TryDispose();
            return sceneName;
        }

        public void ShowEventsList()
        {
            if (ParentModel != null)
            {
                // Showing events allows sending, which is the reverse of ShowAreasList.
                ParentModel.CanSendByAlarmActivators = true;
            }

            _viewModel.SuggestionText = GetEventsSuggestion();
            AreasListResult.IsVisible = false;
            EventsListResult.IsVisible = true;
            LogBroker.Instance.TraceDebug("#SCENERY# _viewModel.SuggestionText " + _viewModel.SuggestionText + ", CanSendByAlarmActivators " + (ParentModel?.CanSendByAlarmActivators.ToString() ?? "is null"));
        }

        public void ScrollTo()
        {
            // Only the events list is scrolled, whichever list is currently visible.
            EventsListResult.ScrollToSelectedItem();
        }

        /// <summary>
        /// ParentModel must be set before this call, because both the empty branch and
        /// SelectedAreasOption write to it without a null check.
        /// </summary>
        public void SetSelectedActivators(List<ActivatorArgs> selectedSaiActivators)
        {
            // An empty saved selection is shown as the "none" entry (id 0). It goes through the
            // tap handler so the same flags and notifications fire as for a real tap.
            if (selectedSaiActivators.Count == 0)
            {
                ParentModel.CanGoAhead = true;
                var itemNoneArea = _viewModel.SaiAreasActivatorButtons.FirstOrDefault(b => b is SaiActivatorControlButton { ActivatorId: 0 });
                AreasListResult.SelectItem(itemNoneArea);
                SelectedAreasOption(this, new EventArgsViewCellClicked(itemNoneArea));
                return;
            }

            // Several saved activators can share one area, one per event, so areas are
            // deduplicated by Idsf before selection.
            var distinctSelected = Enumerable.DistinctBy(selectedSaiActivators, a => a.Idsf).ToList();

            // Two is subtracted for the fixed "none" and "all" entries. For example, with three
            // database areas and five rows, three distinct saved areas mean every area is chosen,
            // so only "all" is selected and the individual areas are skipped.
            if (AreasListResult.CounterList() - 2 == distinctSelected.Count)
            {
                var itemAllArea = _viewModel.SaiAreasActivatorButtons.FirstOrDefault(b => b is SaiActivatorControlButton { ActivatorId: 1 });
                AreasListResult.SelectItem(itemAllArea);
                SelectedAreasOption(this, new EventArgsViewCellClicked(itemAllArea));
                distinctSelected = new List<ActivatorArgs>();
            }
            foreach (var item in distinctSelected)
            {
                SelectAreaOption(item);
            }

            // Events are deduplicated by event code, so a code saved for several areas is selected
            // once.
            foreach (var item in Enumerable.DistinctBy(selectedSaiActivators, e => e.Sfetype).ToList())
            {
                SelectEventOption(item);
            }
        }

        private void SelectAreaOption(ActivatorArgs args)
        {
            // A null argument falls back to id 0, the "none" entry.
            int activatorId = args?.Idsf ?? 0;
            // An id with no matching button is ignored without error.
            var item = _viewModel.SaiAreasActivatorButtons.FirstOrDefault(b => b is SaiActivatorControlButton c && c.ActivatorId == activatorId);
            if (item != null)
            {
                AreasListResult.SelectItem(item);
                SelectedAreasOption(this, new EventArgsViewCellClicked(item));
            }
        }

        private void SelectEventOption(ActivatorArgs args)
        {
            // A null argument maps to an empty code, which normally matches no event button, so
            // nothing is selected.
            var sfetype = (args?.Sfetype ?? string.Empty);
            var item = _viewModel.SaiEventsActivatorButtons.FirstOrDefault(e => e is SaiActivatorEventControlButton c && c.SaiActivatorCommand == sfetype);
            if (item != null)
            {
                EventsListResult.SelectItem(item);
                SelectedEventsOption(this, new EventArgsViewCellClicked(item));
            }
        }

        private void ShowEventSelectionPopup(SaiActivatorEventControlButton buttonControl)
        {
            // ShowSelectionPopup receives the event name and the names of the sceneries it is
            // already bound to.
            ParentModel?.ShowSelectionPopup(buttonControl.Name, buttonControl.SceneryName);
        }

        private void SelectedAreasOption(object sender, EventArgsViewCellClicked e)
        {
            if (e.Tapped is SaiActivatorControlButton viewCellClicked)
            {
                var buttonType = viewCellClicked.SaiActivatorButtonType;
                // The args take the tap state and the selected count from before the deselection
                // below, so listeners see the list as it was at the tap.
                var args = new EventArgSaiActivatorList(viewCellClicked.ActivatorId, buttonType, viewCellClicked.IsClicked, AreasListResult.SelectedItems.Count);

                // Choosing "none" clears every other area and counts as a complete choice, so
                // sending is enabled without picking events.
                if (buttonType is SaiActivatorButtonType.NoButtonType && e.Tapped.IsClicked)
                {
                    AreasListResult.SelectOnlyLastItemSelected();
                    ParentModel.CanSendByAlarmActivators = true;
                }
                else if (buttonType is SaiActivatorButtonType.NoButtonType && !e.Tapped.IsClicked)
                {
                    AreasListResult.UnSelectItem(Resx.AppResources.NoWantPhysicButton);
                    ParentModel.CanSendByAlarmActivators = false;
                }
                else if (buttonType is SaiActivatorButtonType.AllAreaKey && e.Tapped.IsClicked)
                {
                    // Choosing "all" clears the individual areas but still needs events, so
                    // sending stays disabled.
                    AreasListResult.SelectOnlyLastItemSelected();
                    ParentModel.CanSendByAlarmActivators = false;
                }
                else if (buttonType is SaiActivatorButtonType.AllAreaKey && !e.Tapped.IsClicked)
                {
                    AreasListResult.UnSelectItem(Resx.AppResources.SceneryAllByAlarmAreas);
                    ParentModel.CanSendByAlarmActivators = false;
                }
                else
                {
                    switch (buttonType)
                    {
                        case SaiActivatorButtonType.NoButtonType:
                        case SaiActivatorButtonType.AllAreaKey:
                            break;
                        // A specific area key deselects both fixed entries, since they cannot be
                        // combined with individual areas.
                        default:
                            AreasListResult.UnSelectItem(Resx.AppResources.NoWantPhysicButton);
                            AreasListResult.UnSelectItem(Resx.AppResources.SceneryAllByAlarmAreas);
                            ParentModel.CanSendByAlarmActivators = false;
                            break;
                    }
                }

                // Any change of areas clears the chosen events, so events never stay paired with a
                // different area set.
                EventsListResult.UnSelectAll();

                NotifySaiActivatorButtonSelected?.Invoke(this, args);
            }
        }

        private void SelectedEventsOption(object sender, EventArgsViewCellClicked e)
        {
            if (e.Tapped is SaiActivatorEventControlButton viewCellClicked)
            {
                // A button flagged as already checked shows the conflict popup instead of
                // toggling, and no event is raised.
                if (viewCellClicked.AlreadyChecked)
                {
                    ShowEventSelectionPopup(viewCellClicked);
                    return;
                }
                var args = new EventArgSaiEventActivatorList(viewCellClicked.SaiActivatorCommand, viewCellClicked.IsClicked);
                NotifySaiEventActivatorButtonSelected?.Invoke(this, args);
            }
        }

        private void PageTap_Tapped(object sender, EventArgs e)
        {
            // The keyboard helper is resolved through DependencyService on each tap, so the
            // platform must register IKeyboardHelper.
            DependencyService.Get<IKeyboardHelper>().HideKeyboard();
            SetImmersiveMode();
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            // IsSizeSetted stops layout from being redone on later allocations such as rotation,
            // and zero sizes from the first layout passes are skipped.
            if (width > 0 && height > 0 && !_viewModel.IsSizeSetted)
            {
                //Salviamo il valore solo nella prima allocazione
                _viewModel.SetSize(width, height);
                switch (UIMeasure.DeviceType)
                {
                    case DeviceType.mts4:
                        // For example, a width of 1000 gives 150 of margin on each side and a
                        // maximum cell width of 1000 − 332 = 668.
                        var margin = width * 0.15;
                        EventsListResult.Margin = new Thickness(margin, 0, margin, 0);
                        AreasListResult.Margin = new Thickness(margin, 0, margin, 0);
                        EventsListResult.WidthMaxCell = width - width * 0.166 * 2;
                        AreasListResult.WidthMaxCell = width - width * 0.166 * 2;
                        break;

                    case DeviceType.mobile:
                        AbsoluteLayout.SetLayoutBounds(StackContainer, new Rectangle(0.5, 0.5, 1f, 1f));
                        MtsTitleLabel.Margin = new Thickness(HorizontalMarginGrid,
                            _viewModel.Margin.Top * 0.96, HorizontalMarginGrid, 0);
                        Suggestion1.Margin = new Thickness(HorizontalMarginGrid,
                            _viewModel.Margin.Top * 0.68, HorizontalMarginGrid, 0);
                        Suggestion1.LineHeight = 0.84;

                        // Each list takes 48% of the width, and its cells are narrower than that
                        // by 2.3 times the grid margin.
                        AreasListResult.WidthRequest = width * 0.48;
                        AreasListResult.WidthMaxCell = AreasListResult.WidthRequest - HorizontalMarginGrid * 2.3;
                        AreasListResult.Margin = new Thickness(HorizontalMarginGrid,
                            _viewModel.Margin.Top * 1.67, HorizontalMarginGrid, 0);
                        AreasListResult.ListRowHeight = 59;
                        AreasListResult.FullDimension = false;
                        EventsListResult.WidthRequest = width * 0.48;
                        EventsListResult.WidthMaxCell = EventsListResult.WidthRequest - HorizontalMarginGrid * 2.3;
                        EventsListResult.Margin = new Thickness(HorizontalMarginGrid,
                            _viewModel.Margin.Top * 1.67, HorizontalMarginGrid, 0);
                        EventsListResult.ListRowHeight = 59;
                        EventsListResult.FullDimension = false;

                        break;

                    case DeviceType.mts7:
                    case DeviceType.mts10:
                        AbsoluteLayout.SetLayoutBounds(StackContainer, new Rectangle(0.5, 0.5, 1f, 1f));
                        MtsTitleLabel.FontSize = 28;
                        MtsTitleLabel.Margin = new Thickness(HorizontalMarginGrid, 30, HorizontalMarginGrid, 0);
                        AreasListResult.FullDimension = true;
                        EventsListResult.FullDimension = true;
                        break;
                    
                    default:
                        MtsTitleLabel.Margin = new Thickness(HorizontalMarginGrid, _viewModel.Margin.Top, HorizontalMarginGrid, 0);
                        Suggestion1Ios.Margin = new Thickness(HorizontalMarginGrid,
                            _viewModel.Margin.Top, HorizontalMarginGrid, 0);
                        Suggestion1.Margin = new Thickness(HorizontalMarginGrid,
                            _viewModel.Margin.Top, HorizontalMarginGrid, 0);
                        AreasListResult.WidthRequest = width;
                        EventsListResult.WidthRequest = width;
                        
                       // Full dimension is turned on only for iOS in this fallback branch; other
                       // platforms keep the list default.
                       if(DeviceInfoMobile.IsIOS) 
                       {
                        EventsListResult.FullDimension = true;
                        AreasListResult.FullDimension = true;
                       }
                        
                        
                        break;
                }

                // Text size is pushed to every item after SetSize, because the view model derives
                // TextSize from the allocated size.
                foreach (IItemControl itemControl in _viewModel.SaiAreasActivatorButtons)
                {
                    itemControl.TextSize = _viewModel.TextSize;
                }
                foreach (IItemControl itemControl in _viewModel.SaiEventsActivatorButtons)
                {
                    itemControl.TextSize = _viewModel.TextSize;
                }
            }

            base.OnSizeAllocated(width, height);
        }

        public void RefreshList()
        {
            //RIMETTO questi item in fondo di nuovo per evitare di fare lo scroll
            //per vedere la label dell'alert

            StackContainer.Children.Remove(EventsListResult);
            StackContainer.Children.Remove(AreasListResult);
            // Inserting at Count appends, so the areas list ends up last but one and the events
            // list last, after every other child.
            StackContainer.Children.Insert(StackContainer.Children.Count, AreasListResult);
            StackContainer.Children.Insert(StackContainer.Children.Count, EventsListResult);
        }

        private static string GetAreasSuggestion() => Colors.HtmlWhiteFont(Resx.AppResources.ByAlarmPhaseSuggestion_1)
                                                      + Colors.HtmlBlueFont(Resx.AppResources.ByAlarmPhaseSuggestion_2)
                                                      + Colors.HtmlWhiteFont(Resx.AppResources.ByAlarmPhaseSuggestion_3);

        private static string GetEventsSuggestion() => Colors.HtmlWhiteFont(Resx.AppResources.ByAlarmEventsSuggestion);

        /// <summary>
        /// Only the tap handler is detached. The list ItemTapped handlers stay attached for as long
        /// as the lists live.
        /// </summary>
        public override void Dispose()
        {
            if (_pageTap != null)
            {
                _pageTap.Tapped -= PageTap_Tapped;
            }
        }
    }
}
