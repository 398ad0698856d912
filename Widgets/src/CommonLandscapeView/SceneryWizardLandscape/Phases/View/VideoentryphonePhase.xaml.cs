/*
 * Builds one page of a scenery wizard where the user picks video entryphone call commands as
 * activators for a scene. The constructor binds a new view model, adds a tap recognizer on MTS
 * devices, fills the list from the database and builds the HTML-coloured title and suggestion
 * texts. The list holds a placeholder entry with id 0, followed by one entry per distinct command
 * type. Row taps go through SelectedVideoentryphoneOption, which adjusts the list selection and
 * then either raises NotifyVideoentryphoneActivatorButtonSelected or asks ParentModel for a popup.
 * SetSelectedActivators restores an earlier choice by replaying that same handler, and
 * OnSizeAllocated lays the page out once per device type.
 */
using System;
using System.Linq;
using Comm.IPConnector.RequestArgs;
using ByMeLib;
using Constants = ByMeLib.Constants;
using Resx = ByMeLib.Resx;
using ByMeLib.Database;
using ByMeLib.DataModel;
using ByMeLib.ExtensionsAndUtils;
using Widgets.Common;
using Widgets.CommonLandscapeView.SceneryWizardLandscape.Phases.ViewModel;
using Widgets.CustomListView;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Widgets.CommonLandscapeView.SceneryWizardLandscape.Phases.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class VideoentryphonePhase : ByMeContentView, ISceneryWizardPhase
    {
        readonly VideoentryphonePhaseViewModel _phaseViewModel;
        readonly int _totalNumberOfPages;
        readonly int _pageNumber;
        readonly string _sceneId;
        /// <summary>
        /// Created only on MTS devices and null on the others, which is why Dispose checks it.
        /// </summary>
        readonly TapGestureRecognizer _pageTap;

        public SceneryWizardModel ParentModel { get; set; }

        public int SceneryPhaseOrder { get; set; }

        public event EventHandler<EventArgVideoentryphoneActivatorList> NotifyVideoentryphoneActivatorButtonSelected;

        /// <summary>
        /// InitializeComponent must run first because the steps after it use the XAML elements
        /// MainLayout and ListResult; pageNumber also becomes SceneryPhaseOrder.
        /// </summary>
        public VideoentryphonePhase(string sceneId, int totalNumberOfPages, int pageNumber)
        {
            InitializeComponent();

            _phaseViewModel = new VideoentryphonePhaseViewModel();
            BindingContext = _phaseViewModel;
            _sceneId = sceneId;
            _totalNumberOfPages = totalNumberOfPages;
            _pageNumber = pageNumber;
            SceneryPhaseOrder = _pageNumber;
            
            if (Constants.UIMeasure.DeviceType.IsMts())
            {
                _pageTap = new TapGestureRecognizer();
                _pageTap.Tapped += PageTap_Tapped;
                MainLayout.GestureRecognizers.Add(_pageTap);
            }

            CreateVideoentryphoneList();
            InitViewModel();
        }

        private void InitViewModel()
        {
            // Only mts4 overrides the title size, using the large default font size.
            if (Constants.UIMeasure.DeviceType == DeviceType.mts4)
            {
                _phaseViewModel.TitleSize = (int)Constants.UIMeasure.LargeFontSize_Default;
            }

            // Page number in yellow, then white text around the total. For example, pageNumber 2
            // and total 5 give a yellow "2", the first resource text, a white "5" and the second
            // resource text.
            _phaseViewModel.TitleText = Constants.Colors.HtmlYellowFont(_pageNumber.ToString()) +
                                           Constants.Colors.HtmlWhiteFont(
                                               Resx.AppResources.VideoentryPhoneScenery_1) +
                                           Constants.Colors.HtmlWhiteFont(_totalNumberOfPages.ToString()) +
                                           Constants.Colors.HtmlWhiteFont(
                                               Resx.AppResources.VideoentryPhoneScenery_2);

            _phaseViewModel.SuggestionText = Constants.Colors.HtmlWhiteFont(
                                                    Resx.AppResources.VideoentryPhoneScenerySuggestion_1) +
                                                Constants.Colors.HtmlBlueFont(
                                                    Resx.AppResources.VideoentryPhoneScenerySuggestion_2) +
                                                Constants.Colors.HtmlWhiteFont(
                                                    Resx.AppResources.VideoentryPhoneScenerySuggestion_3);
        }
       
        /// <summary>
        /// Sort key for a command: call start 0 and call end 1. Any other command gets -1, so it
        /// sorts ahead of both, and OrderBy keeps ties in their original order.
        /// </summary>
        private int GetOrderVideoentryphoneActivators(ActionCommand command)
        {
            switch (command.Sfetype)
            {
                case "SFE_Cmd_CallStart_ActiveScene":
                    return 0;
                case "SFE_Cmd_CallEnd_ActiveScene":
                    return 1;
                default:
                    return -1;
            }
        }

        void CreateVideoentryphoneList()
        {
            // Placeholder row with activator id 0 and NoButtonType; SetSelectedActivators looks it
            // up by that id when nothing was selected.
            _phaseViewModel.VideoentryphoneActivatorButtons.Add(new VideoentryphoneControlButton(0, string.Empty, VideoentryphoneButtonType.NoButtonType, ""));
                
            // The realm stays open until every query below, including the ones inside the lambdas,
            // has been enumerated, and is disposed only after the loops.
            var realm = ByMeRealmProvider.GetRealm(false);
            var videoActivators = Queries.GetVideoentryphoneActivators(realm);
            foreach (var videoActivator in videoActivators)
            {
                foreach (var command in videoActivator.Commands.OrderBy(GetOrderVideoentryphoneActivators))
                {
                    string sceneryNames = string.Empty;
               
                    // Buttons are deduplicated by command type across all activators. If two
                    // entryphones both carry call start, only the first one in query order gets a
                    // button, and its Idsf is the one stored.
                    if (!_phaseViewModel.VideoentryphoneActivatorButtons.Any(b => b is VideoentryphoneControlButton c 
                    && c.ActivatorCommand == command.Sfetype))
                    {
                        // Collects the names of the other sceneries, excluding this one by
                        // comparing Idsf as text, whose activator list holds any video activator
                        // with this command type. Each name is followed by a comma; with sceneries
                        // A and B the result is "A,B,", which the next line trims to "A,B".
                        sceneryNames = Queries.GetSceneries(realm, true).ToList().Where(s => s.Idsf.ToString() != _sceneId 
                        && videoActivators.AsEnumerable().Any(activator => s.Activatorlist.Any(item => item.Idsf == activator.Idsf 
                        && item.Sfetype == command.Sfetype))).Aggregate(sceneryNames, (current, scenery) => 
                            current + scenery.Name + ",");
                                        
                        sceneryNames = sceneryNames.TrimEnd(',');
                        
                        _phaseViewModel.VideoentryphoneActivatorButtons.Add(new VideoentryphoneControlButton(videoActivator.Idsf, command.Sfetype, VideoentryphoneButtonType.CallType, sceneryNames));
                    }
                }
            }

            realm.TryDispose();

            ListResult.ItemsSource = _phaseViewModel.VideoentryphoneActivatorButtons;
            ListResult.ItemTapped += SelectedVideoentryphoneOption;
        }

        /// <summary>
        /// The args are built from the tapped button before the selection calls below run.
        /// </summary>
        void SelectedVideoentryphoneOption(object sender, EventArgsViewCellClicked e)
        {
            if (e.Tapped is VideoentryphoneControlButton buttonControl)
            {
                var buttonType = buttonControl.VideoentryphoneButtonType;
                var args = new EventArgVideoentryphoneActivatorList(buttonControl.ActivatorId, buttonControl.ActivatorCommand, buttonControl.VideoentryphoneButtonType, buttonControl.IsClicked);
                
                // Tapping the placeholder while it is clicked keeps only the last selected item;
                // any other tap unselects the item whose text is the no-button resource string.
                if (buttonType == VideoentryphoneButtonType.NoButtonType && e.Tapped.IsClicked)
                {
                    ListResult.SelectOnlyLastItemSelected();
                }
                else
                {
                    ListResult.UnSelectItem(Resx.AppResources.NoWantPhysicButton);
                }

                // A button already checked shows the parent's popup instead of raising the event,
                // so listeners are not notified in that case.
                if (buttonControl.AlreadyChecked)
                {
                    ShowEventSelectionPopup(buttonControl, args);
                }
                else
                {
                    NotifyVideoentryphoneActivatorButtonSelected?.Invoke(this, args);
                }
            }
        }

        /// <summary>
        /// An empty list enables the next step and selects the placeholder as if the user had
        /// tapped it, so ParentModel must be set before this call. A non-empty list selects each
        /// entry by matching its command type.
        /// </summary>
        public void SetSelectedActivators(System.Collections.Generic.List<ActivatorArgs> selectedVideoentryphoneActivators)
        {
            if (selectedVideoentryphoneActivators.Count == 0)
            {
                ParentModel.CanGoAhead = true;
                var noButton = _phaseViewModel.VideoentryphoneActivatorButtons.FirstOrDefault(b => b is VideoentryphoneControlButton c && c.ActivatorId == 0);
                ListResult.SelectItem(noButton);
                SelectedVideoentryphoneOption(this, new EventArgsViewCellClicked(noButton));
            }
            else
            {
                foreach (var activatorArgs in selectedVideoentryphoneActivators)
                {
                    SelectOption(activatorArgs);
                }
            }
        }

        void SelectOption(ActivatorArgs args)
        {
            // With null args the lookup searches for a button whose command is null.
            var sfeTypes = args?.Sfetype;
            
            var button = _phaseViewModel.VideoentryphoneActivatorButtons.FirstOrDefault(b => b is VideoentryphoneControlButton c && c.ActivatorCommand == sfeTypes);
            if (button != null)
            {
                ListResult.SelectItem(button);
                SelectedVideoentryphoneOption(this, new EventArgsViewCellClicked(button));
            }
        }

        /// <summary>
        /// Passes the button's name and the scenery names collected for its command; nothing
        /// happens when ParentModel is null.
        /// </summary>
        void ShowEventSelectionPopup(VideoentryphoneControlButton buttonControl, EventArgVideoentryphoneActivatorList args)
        {
            ParentModel?.ShowSelectionPopup(buttonControl.Name, buttonControl.SceneryName);
        }

        /// <summary>
        /// Any tap on the main layout hides the keyboard and sets immersive mode again.
        /// </summary>
        void PageTap_Tapped(object sender, EventArgs e)
        {
            DependencyService.Get<IKeyboardHelper>().HideKeyboard();
            ByMeLibUtils.SetImmersiveMode();
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            // Layout runs only for positive sizes and while the view model reports the size as not
            // yet set, so later size changes leave the layout as it is.
            if (width > 0 && height > 0 && !_phaseViewModel.IsSizeSetted)
            {
                _phaseViewModel.SetSize(width, height);

                double relativeWidthCarousel;
                switch (Constants.UIMeasure.DeviceType)
                {
                    // On mobile the list takes 48% of the width, so width 1000 gives a list width
                    // of 480 and a cell limit of 480 minus 2.3 grid margins. Margins scale from
                    // the view model's top margin.
                    case DeviceType.mobile:
                        AbsoluteLayout.SetLayoutBounds(StackContainer, new Rectangle(0.5, 0.5, 1, 1));
                        MtsTitleLabel.Margin = new Thickness(Constants.UIMeasure.HorizontalMarginGrid,
                            _phaseViewModel.Margin.Top * 0.96,
                            Constants.UIMeasure.HorizontalMarginGrid, 0);
                        Suggestion1.Margin =  new Thickness(Constants.UIMeasure.HorizontalMarginGrid,
                            _phaseViewModel.Margin.Top * 0.68,
                            Constants.UIMeasure.HorizontalMarginGrid, 0);
                        Suggestion1.LineHeight = 0.84;
                        ListResult.WidthRequest = width * 0.48;
                        ListResult.WidthMaxCell = ListResult.WidthRequest -
                                                  Constants.UIMeasure.HorizontalMarginGrid * 2.3;
                        ListResult.Margin = new Thickness(Constants.UIMeasure.HorizontalMarginGrid,
                            _phaseViewModel.Margin.Top * 1.67,
                            Constants.UIMeasure.HorizontalMarginGrid, 0);
                        ListResult.ListRowHeight = 59;
                        ListResult.FullDimension = false;
                        break;
                    case DeviceType.mts7:
                    case DeviceType.mts10:
                        AbsoluteLayout.SetLayoutBounds(StackContainer, new Rectangle(0.5, 0.5, 1, 1));
                        MtsTitleLabel.FontSize = 28;
                        MtsTitleLabel.Margin = new Thickness(Constants.UIMeasure.HorizontalMarginGrid, 30, Constants.UIMeasure.HorizontalMarginGrid, 0);
                        ListResult.FullDimension = true;
                        break;
                    case DeviceType.mts4:
                        // For mts4 each side margin is 15% of the width, while the cell limit
                        // removes 16.6% per side. Width 800 gives margins of 120 and a cell width
                        // of 534.4.
                        relativeWidthCarousel = width * 0.15;
                        ListResult.Margin = new Thickness(relativeWidthCarousel, 0, relativeWidthCarousel, 0);
                        ListResult.WidthMaxCell = width - (width * 0.166 * 2);
                        if (Constants.DeviceInfoMobile.IsIOS)
                        {
                            ListResult.HeightRequest = Constants.UIMeasure.DeviceHeight * 0.35;
                        }

                        break;
                    // Tablets set the suggestion margins for both labels and stretch the list to
                    // the full width; only iOS switches the list to full dimension.
                    case DeviceType.tablet4_3:
                    case DeviceType.tablet16_9:
                        Suggestion1Ios.Margin = new Thickness(Constants.UIMeasure.HorizontalMarginGrid, 
                           _phaseViewModel.Margin.Top, 
                            Constants.UIMeasure.HorizontalMarginGrid, 0);
                    
                        Suggestion1.Margin =  new Thickness(Constants.UIMeasure.HorizontalMarginGrid,
                            _phaseViewModel.Margin.Top, 
                            Constants.UIMeasure.HorizontalMarginGrid, 0);
                        
                        ListResult.WidthRequest = width;
                        if (Constants.DeviceInfoMobile.IsIOS)
                        {
                            ListResult.FullDimension = true;
                        }
                        break;
                }

                // Every item, including the placeholder, must implement IItemControl for this
                // cast; each one takes the view model's text size.
                foreach (IItemControl item in _phaseViewModel.VideoentryphoneActivatorButtons)
                {
                    item.TextSize = _phaseViewModel.TextSize;
                }
            }
            // The base call runs on every allocation, whether or not the layout above was applied.
            base.OnSizeAllocated(width, height);
        }

        public void RefreshList()
        {
            // Removes the list and inserts it again at the end of the container's children.
            StackContainer.Children.Remove(ListResult);
            StackContainer.Children.Insert(StackContainer.Children.Count, ListResult);
        }

        public override void Dispose()
        {
            // Only the tap handler is detached here, and only when it was created.
            if (_pageTap != null)
            {
                _pageTap.Tapped -= PageTap_Tapped;
            }
        }
    }
}
