using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Helper;
using ByMeLib.Resx;
using Comm.IPConnector.RequestArgs;
using Widgets.IconWidget.ViewModels;
using Widgets.PopUps;
using Widgets.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Widgets.CommonLandscapeView.SceneryWizardLandscape
{
    /// <summary>
    /// State the wizard phases share: the functions picked per group, the name, the activators and
    /// whether the current phase lets the wizard move on.
    /// </summary>
    public class SceneryWizardModel : BaseViewModel
    {
        public ObservableCollection<SystemFunctionDataViewModel> SelectedLights { get; } = new ObservableCollection<SystemFunctionDataViewModel>();
        public ObservableCollection<SystemFunctionDataViewModel> SelectedShutters { get; } = new ObservableCollection<SystemFunctionDataViewModel>();
        public ObservableCollection<SystemFunctionDataViewModel> SelectedClima { get; } = new ObservableCollection<SystemFunctionDataViewModel>();
        public ObservableCollection<SystemFunctionDataViewModel> SelectedAttuatori { get; } = new ObservableCollection<SystemFunctionDataViewModel>();
        public ObservableCollection<SystemFunctionDataViewModel> SelectedMultimedia { get; } = new ObservableCollection<SystemFunctionDataViewModel>();
        public ObservableCollection<SystemFunctionDataViewModel> SelectedAccess { get; } = new ObservableCollection<SystemFunctionDataViewModel>();

        public ScenarioViewModel Scenario { get; }

        public string ScenarioName
        {
            get => Scenario.ScenarioName;
            set
            {
                Scenario.ScenarioName = value;
                OnPropertyChanged(nameof(ScenarioName));
            }
        }

        private bool _canGoAhead;
        public bool CanGoAhead
        {
            get => _canGoAhead;
            set => SetProperty(ref _canGoAhead, value);
        }

        private bool _canSendByAlarmActivators;
        public bool CanSendByAlarmActivators
        {
            get => _canSendByAlarmActivators;
            set => SetProperty(ref _canSendByAlarmActivators, value);
        }

        /// <summary>Areas picked in the by-alarm phase; 1 stands for all areas.</summary>
        public List<int> SelectedSaiAreas { get; } = new List<int>();

        /// <summary>Events picked in the by-alarm phase, as activator commands.</summary>
        public List<string> SelectedSaiEvents { get; } = new List<string>();

        public SceneryWizardModel(ScenarioViewModel scenario)
        {
            Scenario = scenario ?? new ScenarioViewModel();
        }

        public IEnumerable<SystemFunctionDataViewModel> AllSelected =>
            SelectedLights.Concat(SelectedShutters).Concat(SelectedClima).Concat(SelectedAttuatori).Concat(SelectedMultimedia).Concat(SelectedAccess);

        /// <summary>
        /// A physical key: ticking it adds its activator, unticking removes it, and the "no key"
        /// entry (id 0) clears them all. The wizard may go on once something is ticked.
        /// </summary>
        public void SetPhysicActivator(int activatorId, string sfetype, bool isClicked)
        {
            SetActivator(Scenario.SelectedActivators, activatorId, sfetype, isClicked);
        }

        /// <summary>An entryphone call command, same rules as the physical keys.</summary>
        public void SetVideoentryphoneActivator(int activatorId, string command, bool isClicked)
        {
            SetActivator(Scenario.SelectedVideoentryphoneActivators, activatorId, command, isClicked);
        }

        private void SetActivator(List<ActivatorArgs> list, int activatorId, string sfetype, bool isClicked)
        {
            if (activatorId == 0 && isClicked)
                list.Clear();
            else if (isClicked)
                AddActivator(list, activatorId, sfetype);
            else
                list.RemoveAll(a => a.Idsf == activatorId && a.Sfetype == sfetype);
            CanGoAhead = isClicked || list.Count > 0;
        }

        /// <summary>An area of the by-alarm phase: "none" (0) and "all" (1) stand alone.</summary>
        public void SetSaiArea(int activatorId, bool isClicked)
        {
            if (isClicked && activatorId <= 1)
                SelectedSaiAreas.Clear();
            else if (isClicked)
                SelectedSaiAreas.RemoveAll(a => a <= 1);
            SelectedSaiAreas.Remove(activatorId);
            if (isClicked)
                SelectedSaiAreas.Add(activatorId);
            // The events were chosen for the previous areas, the phase clears them too.
            SelectedSaiEvents.Clear();
            CanGoAhead = SelectedSaiAreas.Count > 0;
        }

        public void SetSaiEvent(string command, bool isClicked)
        {
            SelectedSaiEvents.Remove(command);
            if (isClicked)
                SelectedSaiEvents.Add(command);
            CanGoAhead = SelectedSaiEvents.Count > 0;
        }

        /// <summary>
        /// One activator for each chosen area and event; "all" means every area in allAreaIds and
        /// "none" (or no events) leaves the by-alarm activators empty.
        /// </summary>
        public void BuildSaiActivators(IEnumerable<int> allAreaIds)
        {
            var list = Scenario.SelectedSaiActivators;
            list.Clear();
            var areas = SelectedSaiAreas.Contains(1) ? allAreaIds.ToList() : SelectedSaiAreas.Where(a => a > 1).ToList();
            foreach (var area in areas)
                foreach (var ev in SelectedSaiEvents)
                    AddActivator(list, area, ev);
        }

        /// <summary>Ids of the chosen functions, as the gateway wants them.</summary>
        public List<int> GetSfIds() => AllSelected.Select(sf => int.Parse(sf.Idsf)).Distinct().ToList();

        /// <summary>Every activator of the scene, without repeats.</summary>
        public List<ActivatorArgs> GetAllActivators() =>
            Scenario.SelectedActivators
                .Concat(Scenario.SelectedSaiActivators)
                .Concat(Scenario.SelectedLogicProgramActivators)
                .Concat(Scenario.SelectedVideoentryphoneActivators)
                .Distinct(new ActivatorArgsEqualityComparer())
                .ToList();

        private static void AddActivator(List<ActivatorArgs> list, int idsf, string sfetype)
        {
            var activator = new ActivatorArgs { Idsf = idsf, Sfetype = sfetype, Value = "Execute" };
            if (!list.Contains(activator, new ActivatorArgsEqualityComparer()))
                list.Add(activator);
        }

        /// <summary>
        /// Tells the user that the tapped activator already starts another scenery.
        /// </summary>
        public void ShowSelectionPopup(string name, string sceneryName)
        {
            var text = new FormattedString();
            text.Spans.Add(new Span { Text = AppResources.Scenario, TextColor = Color.White });
            text.Spans.Add(new Span { Text = sceneryName, TextColor = UIHelper.Yellow });
            var popUp = new ConfirmationPopUp(null, null, false)
            {
                PopToRootOnPopupClosing = false,
                AcceptButtonVisible = false,
                IsCloseButtonVisible = true,
                IsBlurredBackground = true,
                PopUpTitle = name,
                PopUpText = text
            };
            MainThread.BeginInvokeOnMainThread(() => Application.Current.MainPage.Navigation.TryPushAsync(popUp));
        }
    }
}
