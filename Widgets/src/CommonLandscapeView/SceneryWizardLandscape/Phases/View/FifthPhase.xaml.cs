/*
 * Builds the list of physical-button choices for a step of the scenery wizard. The list holds a
 * "no button" entry and, for each scene activator read from Realm, a down-key entry, plus an
 * up-key entry when the activator has an up-key active-scene command. Each entry carries the name
 * of another scenery already using that activator, and any such entry switches the suggestion text
 * to the alternative message. Taps go through SelectedOption, which keeps "no button" exclusive
 * with real buttons, sends AlreadyChecked entries to the parent model's popup and raises
 * NotifyPhisicsButtonSelected. SetSelectedActivators restores an earlier selection by driving that
 * same handler, and layout is applied once per device type on the first positive size.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ByMeLib;
using static ByMeLib.Constants;
using ByMeLib.Database;
using ByMeLib.DataModel;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Resx;
using Comm.IPConnector.RequestArgs;
using Widgets.Common;
using Widgets.CommonLandscapeView.SceneryWizardLandscape.Phases.ViewModel;
using Widgets.CustomListView;
using Realms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Widgets.CommonLandscapeView.SceneryWizardLandscape.Phases.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FifthPhase : ByMeContentView, ISceneryWizardPhase
    {
        private readonly FifthPhaseViewModel _viewModel;
        /// <summary>
        /// Parsed as an integer in ActivatorBelongsToScenery, so the scenery being composed is left
        /// out of the "already used" search.
        /// </summary>
        private readonly string _sceneId;
        private readonly int _numberOfPages;
        /// <summary>
        /// Created only on MTS devices; otherwise it stays null, which is why Dispose checks it
        /// before detaching.
        /// </summary>
        private readonly TapGestureRecognizer _pageTap;
        /// <summary>
        /// Becomes true as soon as any up-key or down-key entry is claimed by another scenery; it
        /// is read only once, when the constructor picks the suggestion text.
        /// </summary>
        private readonly bool _useAlternativeSuggestion;

        public event EventHandler<EventArgsActivatorList> NotifyPhisicsButtonSelected;

        public SceneryWizardModel ParentModel { get; set; }

        public int SceneryPhaseOrder { get; set; }

        public FifthPhase(string sceneId, int numberOfPages = 5)
        {
            _sceneId = sceneId;
            // The phase order is fixed at 5 whatever numberOfPages is; the page count only feeds
            // the title text.
            SceneryPhaseOrder = 5;
            _numberOfPages = numberOfPages;

            InitializeComponent();

            _viewModel = new FifthPhaseViewModel();
            BindingContext = _viewModel;

            // The "no button" entry uses activator id 0 and an empty scenery name;
            // SetSelectedActivators and SelectOption locate it by that id.
            _viewModel.PhysicButtons.Add(new PhysicButtonControl(AppResources.NoWantPhysicButton, 0, PhysicButtonType.NoButtonType, ""));

            using (Realm realm = ByMeRealmProvider.GetRealm())
            {
                foreach (SceneActivatorData activator in Queries.GetSceneActivators(realm))
                {
                    // An up-key entry is offered only when one of the activator's commands has the
                    // up-key active-scene Sfetype.
                    bool containsUpKeyScene = activator.Commands.Any(cmd => cmd.Sfetype == "SFE_Cmd_UpKey_ActiveScene");
                    string belongsToScenery;
                    if (containsUpKeyScene)
                    {
                        // The matching SceneryActivator is looked up by Idsf and Sfetype; if
                        // FirstOrDefault finds none, ActivatorBelongsToScenery receives null and
                        // returns an empty string.
                        SceneryActivator upActivator = Queries.GetAllSceneryActivator(realm).FirstOrDefault(s => s.Idsf == activator.Idsf && s.Sfetype == "SFE_Cmd_UpKey_ActiveScene");
                        belongsToScenery = ActivatorBelongsToScenery(upActivator);
                        _viewModel.PhysicButtons.Add(new PhysicButtonControl(activator.Title + "\n" + AppResources.PhysicButtonTypeUpKey, activator.Idsf, PhysicButtonType.UpKey, belongsToScenery));
                        bool disable = !string.IsNullOrEmpty(belongsToScenery);
                        _useAlternativeSuggestion |= disable;
                    }

                    // A down-key entry is added for every activator, whether or not a down-key
                    // SceneryActivator exists.
                    SceneryActivator downActivator = Queries.GetAllSceneryActivator(realm).FirstOrDefault(s => s.Idsf == activator.Idsf && s.Sfetype == "SFE_Cmd_DownKey_ActiveScene");
                    belongsToScenery = ActivatorBelongsToScenery(downActivator);
                    // Without an up key the label is just the title (null becomes ""); with one,
                    // both entries get a suffix so the pair can be told apart, e.g. "Title\n" plus
                    // the up-key text and "Title\n" plus the down-key text.
                    string downActivatorName = !containsUpKeyScene ? activator.Title ?? "" : activator.Title + "\n" + AppResources.PhysicButtonTypeDownKey;
                    _viewModel.PhysicButtons.Add(new PhysicButtonControl(downActivatorName, activator.Idsf, PhysicButtonType.DownKey, belongsToScenery));
                    bool b = !string.IsNullOrEmpty(belongsToScenery);
                    _useAlternativeSuggestion |= b;
                }
            }

            ListResult.ItemsSource = _viewModel.PhysicButtons;
            ListResult.ItemTapped += SelectedOption;

            if (UIMeasure.DeviceType.IsMts())
            {
                _pageTap = new TapGestureRecognizer();
                _pageTap.Tapped += PageTap_Tapped;

                MainLayout.GestureRecognizers.Add(_pageTap);
            }

            // Title is the yellow phase number followed by white text that embeds the total page
            // count.
            _viewModel.TitleText = Colors.HtmlYellowFont("5") + Colors.HtmlWhiteFont(AppResources.FifthPhaseScenery_1) + Colors.HtmlWhiteFont(_numberOfPages.ToString()) + Colors.HtmlWhiteFont(AppResources.FifthPhaseScenery_2);

            _viewModel.SuggestionText = _useAlternativeSuggestion ? Colors.HtmlWhiteFont(AppResources.FifthPhaseSceneryString1) + Colors.HtmlYellowFont(AppResources.FifthPhaseSceneryString2) + Colors.HtmlWhiteFont(AppResources.FifthPhaseSceneryString3) + Colors.HtmlBlueFont(AppResources.FifthPhaseSceneryString4) + Colors.HtmlWhiteFont(AppResources.FifthPhaseSceneryString5) : Colors.HtmlWhiteFont(AppResources.FifthPhaseBaseSceneryTitle_1) + Colors.HtmlBlueFont(AppResources.FifthPhaseBaseSceneryTitle_2) + Colors.HtmlWhiteFont(AppResources.FifthPhaseBaseSceneryTitle_3);

            if (UIMeasure.DeviceType == DeviceType.mts4)
            {
                _viewModel.TitleSize = (int)UIMeasure.LargeFontSize_Default;
            }
        }

        /// <summary>
        /// Opens its own Realm and returns the name of the first other scenery whose Activatorlist
        /// holds an entry with the same Idsf and Sfetype, or an empty string when the activator is
        /// null or no scenery matches. If _sceneId is not numeric, TryParse yields 0, so only a
        /// scenery with Idsf 0 is excluded.
        /// </summary>
        private string ActivatorBelongsToScenery(SceneryActivator activator)
        {
            using (Realm realm = ByMeRealmProvider.GetRealm())
            {
                int.TryParse(_sceneId, out int sceneryId);

                //escludi la scena in corso di composizione dalla ricerca
                IQueryable<SceneryData> scenes = Queries.GetSceneries(realm, true).Where(s => s.Idsf != sceneryId);

                string sceneName = string.Empty;
                if (activator != null)
                {
                    foreach (SceneryData scene in scenes)
                    {
                        if (scene.Activatorlist.Any(a => a.Idsf == activator.Idsf && a.Sfetype == activator.Sfetype))
                        {
                            sceneName = scene.Name;
                            break;
                        }
                    }
                }

                return sceneName;
            }
        }

        private void SelectedOption(object sender, EventArgsViewCellClicked e)
        {
            if (e.Tapped is PhysicButtonControl physicButtonControl)
            {
                int buttonId = physicButtonControl.ActivatorId;
                PhysicButtonType physicButtonType = physicButtonControl.PhysicButtonType;
                // The args capture IsClicked and the selected-item count as they are at tap time,
                // before any unselect below changes the list.
                EventArgsActivatorList args = new EventArgsActivatorList(buttonId, physicButtonType, physicButtonControl.IsClicked, ListResult.SelectedItems.Count);

                // For AlreadyChecked entries, a clicked one is unselected by name and reported; an
                // unclicked one only opens the popup and raises no event.
                if (physicButtonControl.AlreadyChecked)
                {
                    if (physicButtonControl.IsClicked)
                    {
                        ListResult.UnSelectItem(physicButtonControl.Name);
                        NotifyPhisicsButtonSelected?.Invoke(this, args);
                    }
                    else
                    {
                        ShowSelectionPopup(physicButtonControl, args);
                    }

                    return;
                }

                // Turning "no button" on keeps only the last selected item, which clears every
                // real button; turning it off just unselects it.
                if (physicButtonType == PhysicButtonType.NoButtonType && e.Tapped.IsClicked)
                {
                    ListResult.SelectOnlyLastItemSelected();
                }
                else if (physicButtonType == PhysicButtonType.NoButtonType && !e.Tapped.IsClicked)
                {
                    ListResult.UnSelectItem(AppResources.NoWantPhysicButton);
                }
                else if (physicButtonType != PhysicButtonType.NoButtonType)
                {
                    ListResult.UnSelectItem(AppResources.NoWantPhysicButton);
                }

                NotifyPhisicsButtonSelected?.Invoke(this, args);
            }
        }

        private void ShowSelectionPopup(PhysicButtonControl buttonControl, EventArgsActivatorList args)
        {
            // Nothing is shown when ParentModel is not set.
            ParentModel?.ShowSelectionPopup(buttonControl.Name, buttonControl.SceneryName);
        }

        private void PageTap_Tapped(object sender, EventArgs e)
        {
            // On MTS devices a tap anywhere on the page hides the keyboard and restores immersive
            // mode.
            DependencyService.Get<IKeyboardHelper>().HideKeyboard();
            ByMeLibUtils.SetImmersiveMode();
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            // Layout runs only while IsSizeSetted is false and both dimensions are positive, so
            // zero-size passes are skipped.
            if (width > 0 && height > 0 && _viewModel.IsSizeSetted == false)
            {
                _viewModel.SetSize(width, height);

                switch (UIMeasure.DeviceType)
                {
                    case DeviceType.mts4:

                        // Margins are 15% of the width on each side, while the cell width
                        // subtracts 16.6% per side; e.g. width 1000 gives margins of 150 and
                        // WidthMaxCell 668.
                        double marginDouble = (width * 0.15);

                        ListResult.Margin = new Thickness(marginDouble, 0, marginDouble, 0);
                        ListResult.WidthMaxCell = width - (width * 0.166 * 2);
                        break;
                    case DeviceType.mobile:
                        AbsoluteLayout.SetLayoutBounds(StackContainer, new Rectangle(0.5, 0.5, 1, 1));
                        MtsTitleLabel.Margin = new Thickness(UIMeasure.HorizontalMarginGrid, _viewModel.Margin.Top * 0.96, UIMeasure.HorizontalMarginGrid, 0);
                        Suggestion1.Margin = new Thickness(UIMeasure.HorizontalMarginGrid, _viewModel.Margin.Top * 0.68, UIMeasure.HorizontalMarginGrid, 0);
                        Suggestion1.LineHeight = 0.84;
                        // List takes 48% of the width; e.g. width 800 gives WidthRequest 384, and
                        // WidthMaxCell is that minus 2.3 horizontal grid margins.
                        ListResult.WidthRequest = width * 0.48;
                        ListResult.WidthMaxCell = (ListResult.WidthRequest - (UIMeasure.HorizontalMarginGrid * 2.3));
                        ListResult.Margin = new Thickness(UIMeasure.HorizontalMarginGrid, _viewModel.Margin.Top * 1.67, UIMeasure.HorizontalMarginGrid, 0);
                        ListResult.ListRowHeight = 59;
                        ListResult.FullDimension = false;
                        break;
                    case DeviceType.mts7:
                    case DeviceType.mts10:
                        AbsoluteLayout.SetLayoutBounds(StackContainer, new Rectangle(0.5, 0.5, 1, 1));
                        MtsTitleLabel.FontSize = 28;
                        MtsTitleLabel.Margin = new Thickness(UIMeasure.HorizontalMarginGrid, 30, UIMeasure.HorizontalMarginGrid, 0);
                        ListResult.FullDimension = true;
                        break;
                    // Any other device type lands here; only on iOS is the list switched to full
                    // dimension.
                    default:

                        Suggestion1Ios.Margin = new Thickness(UIMeasure.HorizontalMarginGrid, _viewModel.Margin.Top, UIMeasure.HorizontalMarginGrid, 0);
                        Suggestion1.Margin = new Thickness(UIMeasure.HorizontalMarginGrid, _viewModel.Margin.Top, UIMeasure.HorizontalMarginGrid, 0);
                        ListResult.WidthRequest = width;
                        if (DeviceInfoMobile.IsIOS)
                        {
                            ListResult.FullDimension = true;
                        }
                        break;
                }

                // Text size is pushed to every entry after layout, since the view model's TextSize
                // is available only once the size is known.
                foreach (IItemControl itemControl in _viewModel.PhysicButtons)
                {
                    itemControl.TextSize = _viewModel.TextSize;
                }
            }

            base.OnSizeAllocated(width, height);
        }

        /// <summary>
        /// An empty list means nothing was chosen: the parent may advance, and the "no button"
        /// entry is selected and run through SelectedOption as if tapped. ParentModel must be set
        /// on this path, and the list itself must not be null.
        /// </summary>
        public void SetSelectedActivators(List<ActivatorArgs> selectedActivators)
        {
            if (selectedActivators.Count == 0)
            {
                ParentModel.CanGoAhead = true;
                IItemControl item = _viewModel.PhysicButtons.FirstOrDefault(b => b is PhysicButtonControl { ActivatorId: 0 });
                ListResult.SelectItem(item);
                SelectedOption(this, new EventArgsViewCellClicked(item));
                return;
            }

            foreach (ActivatorArgs activator in selectedActivators)
            {
                // Each restored activator goes through SelectOption, so selecting a real button
                // also unselects "no button".
                SelectOption(activator);
            }
        }

        private void SelectOption(ActivatorArgs args)
        {
            // A null args maps to id 0 and therefore to the "no button" entry.
            int activatorId = args?.Idsf ?? 0;
            string sfetype = args?.Sfetype;

            // A non-zero id picks the UpKey entry when Sfetype is the up-key active-scene type,
            // and the DownKey entry for any other Sfetype; id 0 picks NoButtonType.
            IItemControl item = _viewModel.PhysicButtons.FirstOrDefault(b => b is PhysicButtonControl c &&
                                                                             c.ActivatorId == activatorId &&
                                                                             c.PhysicButtonType == (activatorId != 0 ? sfetype == "SFE_Cmd_UpKey_ActiveScene" ? PhysicButtonType.UpKey : PhysicButtonType.DownKey : PhysicButtonType.NoButtonType));

            // An activator with no matching entry is ignored.
            if (item != null)
            {
                item.IsClicked = true;
                ListResult.SelectedItems.Add(item);
                SelectedOption(this, new EventArgsViewCellClicked(item));
            }
        }

        public void RefreshList()
        {
            // Removing the list and appending it again forces the container to lay it out anew;
            // the list always ends up as the last child.
            StackContainer.Children.Remove(ListResult);
            StackContainer.Children.Insert(StackContainer.Children.Count, ListResult);
        }

        public override void Dispose()
        {
            // Clearing the event drops every subscriber, so the parent stops receiving selections
            // once the view is disposed.
            NotifyPhisicsButtonSelected = null;
            ListResult.ItemTapped -= SelectedOption;

            if (_pageTap != null)
            {
                _pageTap.Tapped -= PageTap_Tapped;
            }
        }
    }
}
