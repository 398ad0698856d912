using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using ByMeLib;
using ByMeLib.Database;
using ByMeLib.DataModel;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Helper;
using ByMeLib.Resx;
using Comm.IPConnector;
using Comm.IPConnector.Response;
using Comm.Log;
using Widgets.Common;
using Widgets.CommonLandscapeView.SceneryWizardLandscape.Phases.View;
using Widgets.CommonLandscapeView.SceneryWizardLandscape.Phases.ViewModel;
using Widgets.IconWidget.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;
using static ByMeLib.Constants;

namespace Widgets.CommonLandscapeView.SceneryWizardLandscape
{
    /// <summary>
    /// Creates a scenery, or edits the one given, one phase at a time: the functions, the name, the
    /// summary, the physical keys and, where the plant has them, the by-alarm and entryphone
    /// activators. The last Next sends the scenery to its gateway.
    /// </summary>
    public class SceneryWizard : ByMeContentPage
    {
        private readonly SceneryWizardModel _model;
        private readonly bool _isEdit;
        private readonly List<ByMeContentView> _phases = new List<ByMeContentView>();
        private readonly ContentView _phaseContainer = new ContentView();
        private readonly Widgets.ByMeEntry.CustomEntry _nameEntry = new Widgets.ByMeEntry.CustomEntry();
        private readonly Button _backButton;
        private readonly Button _nextButton;
        private readonly FirstPhase _firstPhase;
        private readonly ThirdPhase _thirdPhase;
        private readonly FourthPhase _fourthPhase;
        private readonly FifthPhase _fifthPhase;
        private readonly ByAlarmPhase _byAlarmPhase;
        private readonly VideoentryphonePhase _videoentryphonePhase;
        private readonly HashSet<ByMeContentView> _shownPhases = new HashSet<ByMeContentView>();
        private int _current = -1;
        private bool _isSending;
        private bool _showingSaiEvents;

        public SceneryWizard(ScenarioViewModel model = null, bool isEdit = false)
        {
            _isEdit = isEdit;
            _model = new SceneryWizardModel(model);
            NavigationPage.SetHasNavigationBar(this, false);
            BackgroundColor = UIHelper.DarkGray;

            string sceneId = _model.Scenario.SceneId;
            bool hasSai, hasVideoentryphone;
            var realm = ByMeRealmProvider.GetRealm();
            hasSai = Queries.GetSaiSceneActivators(realm).Any();
            hasVideoentryphone = Queries.GetVideoentryphoneActivators(realm).Any();
            LoadSelectedFunctions(realm);
            realm.TryDispose();
            int pages = 5 + (hasSai ? 1 : 0) + (hasVideoentryphone ? 1 : 0);

            _firstPhase = new FirstPhase(pages, isEdit) { ParentModel = _model };
            _firstPhase.CreateAggregators();
            _thirdPhase = new ThirdPhase(isEdit, _nameEntry, pages) { ParentModel = _model };
            _thirdPhase.SetupBindings();
            _fourthPhase = new FourthPhase(pages) { ParentModel = _model };
            _fifthPhase = new FifthPhase(sceneId, pages) { ParentModel = _model };
            _fifthPhase.NotifyPhisicsButtonSelected += OnPhysicButtonSelected;
            _phases.AddRange(new ByMeContentView[] { _firstPhase, _thirdPhase, _fourthPhase, _fifthPhase });
            if (hasSai)
            {
                _byAlarmPhase = new ByAlarmPhase(sceneId, pages) { ParentModel = _model };
                _byAlarmPhase.NotifySaiActivatorButtonSelected += OnSaiAreaSelected;
                _byAlarmPhase.NotifySaiEventActivatorButtonSelected += OnSaiEventSelected;
                _phases.Add(_byAlarmPhase);
            }
            if (hasVideoentryphone)
            {
                _videoentryphonePhase = new VideoentryphonePhase(sceneId, pages, _phases.Count + 2) { ParentModel = _model };
                _videoentryphonePhase.NotifyVideoentryphoneActivatorButtonSelected += OnVideoentryphoneSelected;
                _phases.Add(_videoentryphonePhase);
            }

            _backButton = new Button { Text = "<", TextColor = Color.White, BackgroundColor = Color.Transparent, HorizontalOptions = LayoutOptions.Start };
            _nextButton = new Button { Text = ">", TextColor = UIHelper.Yellow, BackgroundColor = Color.Transparent, HorizontalOptions = LayoutOptions.End };
            _backButton.Clicked += (s, e) => GoBack();
            _nextButton.Clicked += (s, e) => GoAhead();
            _nameEntry.VerticalOptions = LayoutOptions.Center;
            _nameEntry.HorizontalOptions = LayoutOptions.Center;

            var grid = new Grid { RowSpacing = 0 };
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.Children.Add(_phaseContainer, 0, 0);
            grid.Children.Add(_nameEntry, 0, 0);
            var buttons = new Grid();
            buttons.Children.Add(_backButton);
            buttons.Children.Add(_nextButton);
            grid.Children.Add(buttons, 0, 1);
            Content = grid;

            _model.PropertyChanged += OnModelPropertyChanged;
            foreach (var selection in Selections)
                selection.CollectionChanged += (s, e) => UpdateCanGoAhead();
            ShowPhase(0);
        }

        private IEnumerable<ObservableCollection<SystemFunctionDataViewModel>> Selections => new[]
        {
            _model.SelectedLights, _model.SelectedShutters, _model.SelectedClima,
            _model.SelectedAttuatori, _model.SelectedMultimedia, _model.SelectedAccess
        };

        /// <summary>
        /// In edit mode the functions of the scenery go back into the group they belong to, so the
        /// first phase shows them as picked.
        /// </summary>
        private void LoadSelectedFunctions(Realms.Realm realm)
        {
            var ids = _model.Scenario.SelectedSFsId;
            if (ids.Count == 0)
                return;
            var groups = new (ItemsCategory, ObservableCollection<SystemFunctionDataViewModel>)[]
            {
                (ItemsCategory.AggregatoreLuci, _model.SelectedLights),
                (ItemsCategory.AggregatoreTapparelle, _model.SelectedShutters),
                (ItemsCategory.AggregatoreClima, _model.SelectedClima),
                (ItemsCategory.AggregatorActuatorsVarious, _model.SelectedAttuatori),
                (ItemsCategory.AggregatoriMultimedia, _model.SelectedMultimedia),
                (ItemsCategory.AggregatoriAccess, _model.SelectedAccess),
            };
            foreach (var (category, selection) in groups)
            {
                foreach (var sf in Queries.GetAggregatorChildrenForSceneryCategory(realm, category).ToList())
                {
                    if (ids.Contains(sf.Idsf.ToString()))
                        selection.Add(new SystemFunctionDataViewModel(sf));
                }
            }
        }

        private void OnModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(SceneryWizardModel.ScenarioName))
                UpdateCanGoAhead();
            else if (e.PropertyName == nameof(SceneryWizardModel.CanGoAhead))
                MainThread.BeginInvokeOnMainThread(() => _nextButton.IsEnabled = _model.CanGoAhead);
        }

        /// <summary>
        /// The functions and name phases decide from the model; the activator phases decide from
        /// their own selection events.
        /// </summary>
        private void UpdateCanGoAhead()
        {
            var phase = _current >= 0 ? _phases[_current] : null;
            if (phase == _firstPhase || phase == _fourthPhase)
                _model.CanGoAhead = _model.AllSelected.Any();
            else if (phase == _thirdPhase)
                _model.CanGoAhead = !string.IsNullOrEmpty(_model.ScenarioName);
        }

        private void ShowPhase(int index)
        {
            _current = index;
            var phase = _phases[index];
            _phaseContainer.Content = phase;
            _nameEntry.IsVisible = phase == _thirdPhase;
            _backButton.IsVisible = index > 0;
            bool firstTime = _shownPhases.Add(phase);
            if (phase == _fourthPhase)
            {
                _fourthPhase.ScenarioName = _model.ScenarioName;
                _fourthPhase.SetSystemFunctions();
            }
            else if (phase == _fifthPhase)
            {
                _model.CanGoAhead = true;
                if (firstTime)
                    _fifthPhase.SetSelectedActivators(_model.Scenario.SelectedActivators.ToList());
            }
            else if (phase == _byAlarmPhase)
            {
                if (firstTime)
                    _byAlarmPhase.SetSelectedActivators(_model.Scenario.SelectedSaiActivators.ToList());
                _showingSaiEvents = false;
                _byAlarmPhase.ShowAreasList();
                _model.CanGoAhead = _model.SelectedSaiAreas.Count > 0;
            }
            else if (phase == _videoentryphonePhase)
            {
                _model.CanGoAhead = true;
                if (firstTime)
                    _videoentryphonePhase.SetSelectedActivators(_model.Scenario.SelectedVideoentryphoneActivators.ToList());
            }
            UpdateCanGoAhead();
            _nextButton.IsEnabled = _model.CanGoAhead;
        }

        private void GoAhead()
        {
            if (!_model.CanGoAhead || _isSending)
                return;
            if (_phases[_current] == _thirdPhase)
                _thirdPhase.SetEntryStatus();
            // The by-alarm phase has two lists: areas first, then the events for them, unless
            // "none" was picked.
            if (_phases[_current] == _byAlarmPhase && !_showingSaiEvents && !_model.SelectedSaiAreas.Contains(0))
            {
                _showingSaiEvents = true;
                _byAlarmPhase.ShowEventsList();
                _model.CanGoAhead = _model.SelectedSaiEvents.Count > 0;
                return;
            }
            if (_current + 1 < _phases.Count)
                ShowPhase(_current + 1);
            else
                Send();
        }

        private void GoBack()
        {
            if (_phases[_current] == _byAlarmPhase && _showingSaiEvents)
            {
                _showingSaiEvents = false;
                _byAlarmPhase.ShowAreasList();
                _model.CanGoAhead = _model.SelectedSaiAreas.Count > 0;
                return;
            }
            if (_current > 0)
                ShowPhase(_current - 1);
            else
                Navigation.RemovePage(this);
        }

        protected override bool OnBackButtonPressed()
        {
            GoBack();
            return true;
        }

        private void OnPhysicButtonSelected(object sender, EventArgsActivatorList e)
        {
            string sfetype = e.PhysicButtonType == PhysicButtonType.UpKey ? "SFE_Cmd_UpKey_ActiveScene" : "SFE_Cmd_DownKey_ActiveScene";
            _model.SetPhysicActivator(e.ActivatorId, sfetype, e.IsClicked);
        }

        private void OnSaiAreaSelected(object sender, EventArgSaiActivatorList e) => _model.SetSaiArea(e.ActivatorId, e.IsClicked);

        private void OnSaiEventSelected(object sender, EventArgSaiEventActivatorList e) => _model.SetSaiEvent(e.SaiActivatorCommand, e.IsClicked);

        private void OnVideoentryphoneSelected(object sender, EventArgVideoentryphoneActivatorList e) =>
            _model.SetVideoentryphoneActivator(e.ActivatorId, e.ActivatorCommand, e.IsClicked);

        /// <summary>
        /// Sends the scenery to its gateway (the one it came from when editing); the answer stores
        /// it and shows the confirmation.
        /// </summary>
        private void Send()
        {
            if (_byAlarmPhase != null)
            {
                var realm = ByMeRealmProvider.GetRealm();
                _model.BuildSaiActivators(Queries.GetSaiSceneActivators(realm).ToList().Select(a => a.Idsf));
                realm.TryDispose();
            }
            var scenario = _model.Scenario;
            string gatewayUuid = scenario.GatewayUuid ?? ByMeLibUtils.GetP378AgDuid();
            var client = ByMeLib.Connections.ConnectionSetupService.Instance.ConnectedGateways.FirstOrDefault(g => g.Duid == gatewayUuid);
            if (client == null)
            {
                LogBroker.Instance.TraceError($"Gateway {gatewayUuid} not in ConnectedList", true);
                Navigation.TryPushAsync(ErrorHandlingUtils.CreatePopupNotConnect());
                return;
            }

            _isSending = true;
            if (_isEdit)
            {
                IPConnectorBroker.Instance.OnModifyScene += OnSceneResponse;
                client.ModifyScene(scenario.SelectedAmbient, _model.ScenarioName, int.Parse(scenario.SceneId), _model.GetSfIds(), _model.GetAllActivators());
            }
            else
            {
                IPConnectorBroker.Instance.OnCreateScene += OnSceneResponse;
                client.CreateScenery(scenario.SelectedAmbient, _model.ScenarioName, _model.GetSfIds(), _model.GetAllActivators());
            }
        }

        private void OnSceneResponse(object sender, EventArgs e)
        {
            IPConnectorBroker.Instance.OnCreateScene -= OnSceneResponse;
            IPConnectorBroker.Instance.OnModifyScene -= OnSceneResponse;
            _isSending = false;
            var response = ((OnResponseArgs)e).Response;
            var scenario = _model.Scenario;
            var sfList = _model.GetSfIds().Select(id => id.ToString()).ToList();
            if (response == null || response.IsError())
            {
                LogBroker.Instance.TraceError("Scene error " + response?.Error, true);
                MainThread.BeginInvokeOnMainThread(() => Navigation.TryPushAsync(ErrorHandlingUtils.CreatePopupFail(response?.Error.ToString(), AppResources.GenerircErrorIpconnectorT1)));
                return;
            }
            if (response is CreateSceneResponse created && created.Result.Count > 0)
                DataManager.CreateScenery(created, created.Result[0].Idsf, scenario.SelectedAmbient, sfList, _model.GetAllActivators(), scenario.IsAddedForHome);
            else if (_isEdit)
                DataManager.UpdateScenery(int.Parse(scenario.SceneId), _model.ScenarioName, scenario.SelectedAmbient, sfList, scenario.IsAddedForHome);
            MainThread.BeginInvokeOnMainThread(() => Navigation.TryPushAsync(new ConfermationScenario(_model.ScenarioName, _isEdit)));
        }

        public override void Dispose()
        {
            _model.PropertyChanged -= OnModelPropertyChanged;
            foreach (var phase in _phases)
                phase.TryDispose();
        }
    }
}
