/*
 * Shows one step of a scenery wizard: the system functions held in ParentModel's six selection
 * lists, merged into one draggable grid, with a drop zone for removing entries. Dragging a grid
 * item slides the drop zone into view, dims the texts, blocks grid input and raises
 * NotifyDragAndDropState. Ending the drag or dropping reverses this. A drop removes the matched
 * entry from every parent list and from the view-model selection, then SetSystemFunctions rebuilds
 * the grid and the element count. Title and layout are set on the first non-zero size allocation,
 * and Dispose detaches the handlers the constructor attached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ByMeLib;
using static ByMeLib.Constants;
using ByMeLib.DataModel;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Resx;
using Widgets.Common;
using Widgets.CommonLandscapeView.SceneryWizardLandscape.Phases.ViewModel;
using Widgets.DragAndDropElements;
using Widgets.IconWidget;
using Widgets.ScrollingGridWidget;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Widgets.CommonLandscapeView.SceneryWizardLandscape.Phases.View
{

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public sealed partial class FourthPhase : ByMeContentView, ISceneryWizardPhase
    {

        /// <summary>
        /// Raised with DragStart when a grid drag begins, and with DragEnd when it ends or an item
        /// is dropped.
        /// </summary>
        public event EventHandler<EventArgsDragAndDropElement> NotifyDragAndDropState;

        private readonly FourthPhaseViewModel _viewModel;

        /// <summary>
        /// Page total written into the title; the constructor defaults it to 5.
        /// </summary>
        private readonly int _numberOfPage;

        /// <summary>
        /// Created only when the device type is MTS; otherwise it stays null, which Dispose checks.
        /// </summary>
        private readonly TapGestureRecognizer _pageTap;

        public class EventArgsDragAndDropElement : EventArgs
        {
            public DragAndDropState DragAndDropState { get; set; }
        }

        public enum DragAndDropState
        {
            DragStart,
            DragEnd
        }

        #region ISceneryWizardPhase
        public SceneryWizardModel ParentModel { get; set; }

        public int SceneryPhaseOrder { get; set; }

        public string ScenarioName
        {
            get => _viewModel.ScenarioName;
            // The title embeds the scenario name, so it is rebuilt on every set.
            set
            {
                _viewModel.ScenarioName = value;
                SetTitle();
            }
        }

        /// <summary>
        /// Projects each selection entry to its Model; the projection is evaluated again on each
        /// enumeration, so it reflects the current Selection.
        /// </summary>
        public IEnumerable<ISystemFunction> AllSystemFunctionsSelected => _viewModel.Selection.Select(x => x.Model);

        #endregion ISceneryWizardPhase


        public FourthPhase(int numberOfPages = 5)
        {
            InitializeComponent();

            SceneryPhaseOrder = 4;

            _numberOfPage = numberOfPages;

            DropZone.BuildCurtainDropZone(IconWidgetShape.Circle, "delete", AppResources.DeleteDelete);

            _viewModel = new FourthPhaseViewModel();

            BindingContext = _viewModel;

            Grid.StartDrag += OnStartDrag;
            Grid.EndDrag += OnEndDrag;
            DropZone.EnterElementInDropZone += OnEnterDropZone;
            DropZone.ExitElementInDropZone += OnExitDropZone;
            DropZone.Dropped += OnDrop;

            // On MTS devices, a tap anywhere on the page hides the keyboard and restores immersive
            // mode.
            if (UIMeasure.DeviceType.IsMts())
            {
                _pageTap = new TapGestureRecognizer();
                _pageTap.Tapped += PageTap_Tapped;
                MainLayout.GestureRecognizers.Add(_pageTap);
            }
            if (UIMeasure.DeviceType == DeviceType.mts4)
            {
                // DropZone.FontSize is later copied from TitleSize in OnSizeAllocated.
                _viewModel.TitleSize = (int)UIMeasure.LargeFontSize_Default;
                Grid.Padding = 0;
            }
        }

        private void OnDrop(object sender, EventArgsDragAndDrop e)
        {
            EndDrag();
            // A drop id has the form "Idsf-GatewayUid", so an entry with Idsf 12 on gateway "A1"
            // matches id "12-A1"; only the first match is taken.
            var item = _viewModel?.Selection?.FirstOrDefault(item => item.Idsf + "-" + item.Model.GatewayUid == e.Id);
            if (item != null)
            {
                // Remove is called on all six lists because the entry's source list is not
                // tracked.
                ParentModel?.SelectedLights?.Remove(item);
                ParentModel?.SelectedShutters?.Remove(item);
                ParentModel?.SelectedAttuatori?.Remove(item);
                ParentModel?.SelectedClima?.Remove(item);
                ParentModel?.SelectedMultimedia?.Remove(item);
                ParentModel?.SelectedAccess?.Remove(item);
                _viewModel?.Selection?.Remove(item);
                // Rebuilds the grid and the element count from the updated parent lists.
                SetSystemFunctions();
            }
        }
        private void OnExitDropZone(object sender, EventArgs e)
        {
            DropZone.OnExit();
        }

        private void OnEnterDropZone(object sender, EventArgs e)
        {
            DropZone.OnEnter();
        }

        private void OnEndDrag(object sender, EventArgs e)
        {
            EndDrag();
        }

        /// <summary>
        /// Undoes OnStartDrag; OnDrop calls it as well, so a drop also raises DragEnd.
        /// </summary>
        private void EndDrag()
        {
            NotifyDragAndDropState?.Invoke(this, new EventArgsDragAndDropElement { DragAndDropState = DragAndDropState.DragEnd });

            // Slides the drop zone back up by its own height.
            DropZone.TranslateTo(0, -DropZone.Height);
            TitleLabel.Opacity = 1;
            MtsTitleLabel.Opacity = 1;
            IosTitleLabel.Opacity = 1;
            Suggestion1.Opacity = 1;
            Suggestion1Ios.Opacity = 1;
            Grid.InputTransparent = false;
            DropZone.OnExit();

        }

        private void OnStartDrag(object sender, EventArgs e)
        {
            NotifyDragAndDropState?.Invoke(this, new EventArgsDragAndDropElement { DragAndDropState = DragAndDropState.DragStart });

            // Moves the drop zone down by its own height. On mobile its layout y of -0.16 places
            // it above the page until this happens.
            DropZone.TranslateTo(0, DropZone.Height);
            TitleLabel.Opacity = 0.4;
            MtsTitleLabel.Opacity = 0.4;
            IosTitleLabel.Opacity = 0.4;
            Suggestion1.Opacity = 0.4;
            Suggestion1Ios.Opacity = 0.4;
            // Stops the grid from taking further touches while an item is being dragged.
            Grid.InputTransparent = true;
        }

        private void PageTap_Tapped(object sender, EventArgs e)
        {
            DependencyService.Get<IKeyboardHelper>().HideKeyboard();
            ByMeLibUtils.SetImmersiveMode();
        }
        private void SetTitle()
        {
            // Builds HTML-coloured text: a yellow "4", white localized text around the page count,
            // then the scenario name in yellow. With five pages, that is 4, first text, 5, second
            // text, name.
            _viewModel.TitleText = Colors.HtmlYellowFont("4") + Colors.HtmlWhiteFont(_viewModel?.LocalizedStrings["FourthPhaseScenery_1"]) + Colors.HtmlWhiteFont(_numberOfPage.ToString()) + Colors.HtmlWhiteFont(_viewModel?.LocalizedStrings["FourthPhaseScenery_2"]) + Colors.HtmlYellowFont(_viewModel?.ScenarioName);
        }

        private void SetText()
        {
            // Puts the element-count string in yellow between white localized fragments, with two
            // fragments in blue.
            _viewModel.SuggestionText = Colors.HtmlWhiteFont(_viewModel?.LocalizedStrings["FourthPhaseSceneryText1"]) + Colors.HtmlYellowFont(_viewModel?.Elements) + Colors.HtmlWhiteFont(_viewModel?.LocalizedStrings["FourthPhaseSceneryText2"]) + Colors.HtmlBlueFont(_viewModel?.LocalizedStrings["FourthPhaseSceneryText5"]) + Colors.HtmlWhiteFont(_viewModel?.LocalizedStrings["FourthPhaseSceneryText6"]) + Colors.HtmlBlueFont(_viewModel?.LocalizedStrings["FourthPhaseSceneryText7"]) + Colors.HtmlWhiteFont(_viewModel?.LocalizedStrings["FourthPhaseSceneryText8"]);
        }

        public void SetSystemFunctions()
        {
            // Order is lights, shutters, attuatori, clima, multimedia, access. If ParentModel or
            // SelectedLights is null, Selection becomes null.
            _viewModel.Selection = ParentModel?.SelectedLights?.Concat(ParentModel.SelectedShutters).Concat(ParentModel.SelectedAttuatori).Concat(ParentModel.SelectedClima).Concat(ParentModel.SelectedMultimedia).Concat(ParentModel.SelectedAccess).ToList();
            // Every entry shown here uses the single-element upper layout.
            _viewModel.Selection?.ForEach(x => x.UpperLayoutSelector = UpperLayoutSelector.OnlyOneElement);
            Grid.ItemsSource = _viewModel.Selection;
            // Adds the six counts as int?; a null list or ParentModel makes the sum null, which
            // interpolates as empty text. With 2 lights, 1 shutter and the rest empty, Elements is
            // "3 " followed by the resource word.
            int? totalElements = ParentModel?.SelectedLights?.Count + ParentModel?.SelectedShutters?.Count + ParentModel?.SelectedClima?.Count + ParentModel?.SelectedAttuatori?.Count + ParentModel?.SelectedMultimedia?.Count + ParentModel?.SelectedAccess?.Count;
            _viewModel.Elements = $"{totalElements} {AppResources.Elements}";
            SetText();
        }

        /// <summary>
        /// Wraps the ambient in an AmbientViewModel and stores it on the view model for binding.
        /// </summary>
        public void SetSelectedAmbient(AmbientDataModel ambient)
        {
            _viewModel.SelectedAmbient = new IconWidget.ViewModels.AmbientViewModel(ambient, false);
        }
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            // Runs only while the view model reports its size as not yet set, and skips the zero
            // sizes that can arrive before layout.
            if (width > 0 && height > 0 && !_viewModel.IsSizeSetted)
            {
                _viewModel.SetSize(width, height);
                DropZone.FontSize = _viewModel.TitleSize;
                SetTitle();
                SetText();
                if (UIMeasure.DeviceType == DeviceType.mobile)
                {
                    // Mobile uses proportional bounds. The drop zone spans the full width and
                    // 13.5% of the height, and the title margins scale from the view model's top
                    // margin.
                    AbsoluteLayout.SetLayoutBounds(StackContainer, new Rectangle(0.5, 0.5, 1, 1));
                    MtsTitleLabel.Margin = new Thickness(UIMeasure.HorizontalMarginGrid, _viewModel.Margin.Top * 0.96, UIMeasure.HorizontalMarginGrid, 0);
                    Suggestion1.Margin = new Thickness(UIMeasure.HorizontalMarginGrid, _viewModel.Margin.Top * 0.68, UIMeasure.HorizontalMarginGrid, 0);
                    Suggestion1.LineHeight = 0.84;
                    AbsoluteLayout.SetLayoutBounds(DropZone, new Rectangle(0.5, -0.16, 1, 0.135));
                    AbsoluteLayout.SetLayoutFlags(DropZone, AbsoluteLayoutFlags.All);
                }
                else if (UIMeasure.DeviceType == DeviceType.mts7 || UIMeasure.DeviceType == DeviceType.mts10)
                {
                    // mts7 and mts10 use a fixed title font of 28 and a top margin of 30.
                    AbsoluteLayout.SetLayoutBounds(StackContainer, new Rectangle(0.5, 0.5, 1, 1));
                    MtsTitleLabel.FontSize = 28;
                    MtsTitleLabel.Margin = new Thickness(UIMeasure.HorizontalMarginGrid, 30, UIMeasure.HorizontalMarginGrid, 0);
                }
            }
        }

        public override void Dispose()
        {
            // Detaches exactly the handlers attached in the constructor.
            Grid.StartDrag -= OnStartDrag;
            Grid.EndDrag -= OnEndDrag;
            DropZone.EnterElementInDropZone -= OnEnterDropZone;
            DropZone.ExitElementInDropZone -= OnExitDropZone;
            DropZone.Dropped -= OnDrop;
            if (_pageTap != null)
            {
                _pageTap.Tapped -= PageTap_Tapped;
            }

            // TryDispose is applied to the child views after their handlers are removed.
            Grid.TryDispose();
            DropZone.TryDispose();
        }

        /// <summary>
        /// Gives callers direct access to the curtain drop zone.
        /// </summary>
        public CurtainDropZone GetDropZone()
        {
            return DropZone;
        }
    }
}
