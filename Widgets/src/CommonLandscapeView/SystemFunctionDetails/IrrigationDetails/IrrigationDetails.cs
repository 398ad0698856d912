using System;
using System.Collections.Generic;
using System.Linq;
using ByMeLib.Database;
using ByMeLib.DataModel;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Helper;
using Realms;
using Widgets.CustomButton;
using Xamarin.Forms;

namespace Widgets.CommonLandscapeView.SystemFunctionDetails.IrrigationDetails
{
    /// <summary>
    /// A multi-zone irrigator: the zone watering now ("2 of 5", " - " when none), and the start or
    /// stop, skip zone and pause commands of its IrrigationModel, all following the stored irrigator
    /// and its program. Editing a scenario, accept and close raise their events.
    /// </summary>
    public class IrrigationDetails : ScenarioDetailPage
    {
        private readonly Realm _realm;
        private readonly IrrigationModel _model;
        private readonly Label _primaryLabel;
        private readonly Label _secondaryLabel;
        private readonly CloseButton _closeButton;
        private readonly AcceptButton _acceptButton;
        private readonly List<IDisposable> _subscriptions = new List<IDisposable>();

        /// <summary>
        /// The irrigator's program is the irrigation logic program carrying the irrigator's
        /// SFE_State_ProgramId; without one the irrigator stands for its program too, which then
        /// never shows as paused.
        /// </summary>
        public IrrigationDetails(string uid, bool isScenario) : base(isScenario)
        {
            NavigationPage.SetHasNavigationBar(this, false);
            BackgroundColor = UIHelper.DarkGray;
            _realm = ByMeRealmProvider.GetRealm();

            var irrigatorQuery = Queries.GetIrrigationAsQueryable(_realm, uid);
            var irrigator = irrigatorQuery.FirstOrDefault();
            var programId = irrigator?.States?.FirstOrDefault(s => s.Sfetype == "SFE_State_ProgramId")?.Value;
            var programQuery = programId == null ? null : Queries.GetIrrigationLogicProgramByIdAsQueryable(_realm, programId);
            var program = programQuery?.FirstOrDefault();

            _model = new IrrigationModel(irrigator, program ?? irrigator);
            BindingContext = _model;

            var title = new Label { Text = irrigator?.TryGetLocalizedName(), TextColor = UIHelper.TextColor, HorizontalTextAlignment = TextAlignment.Center };
            title.SetBinding(Label.FontSizeProperty, nameof(IrrigationModel.TitleSize));
            _primaryLabel = new Label { TextColor = UIHelper.Yellow, HorizontalTextAlignment = TextAlignment.Center };
            _primaryLabel.SetBinding(Label.FontSizeProperty, nameof(IrrigationModel.TitleSize));
            _secondaryLabel = new Label { TextColor = UIHelper.TextColor, HorizontalTextAlignment = TextAlignment.Center };
            _secondaryLabel.SetBinding(Label.FontSizeProperty, nameof(IrrigationModel.WidgetTextSize));

            var stacks = Enumerable.Range(0, 4).Select(_ => new StackLayout { HorizontalOptions = LayoutOptions.FillAndExpand }).ToArray();
            _model.AddCommand(stacks[0], stacks[1], stacks[2], stacks[3]);
            _model.SetupUi(_primaryLabel, _secondaryLabel);
            var commands = new StackLayout { Orientation = StackOrientation.Horizontal, VerticalOptions = LayoutOptions.CenterAndExpand };
            foreach (var stack in stacks)
                commands.Children.Add(stack);

            _closeButton = new CloseButton { HorizontalOptions = LayoutOptions.Start };
            _acceptButton = new AcceptButton { HorizontalOptions = LayoutOptions.End, IsVisible = isScenario };
            foreach (var button in new View[] { _closeButton, _acceptButton })
            {
                button.SetBinding(WidthRequestProperty, nameof(IrrigationModel.BottomButtonWidth));
                button.SetBinding(HeightRequestProperty, nameof(IrrigationModel.BottomButtonHeight));
            }
            _closeButton.Clicked += OnClose;
            _acceptButton.Clicked += OnAccept;

            Content = new StackLayout
            {
                Children = { title, _primaryLabel, _secondaryLabel, commands, new Grid { Children = { _closeButton, _acceptButton } } }
            };

            _subscriptions.Add(irrigatorQuery.SubscribeForNotifications(OnChanged));
            if (program != null)
                _subscriptions.Add(programQuery.SubscribeForNotifications(OnChanged));
        }

        private void OnChanged(IRealmCollection<SystemFunctionData> sender, ChangeSet changes, Exception error) =>
            _model.CallbackIrrigator(sender, changes, error, _primaryLabel);

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            if (width > 0 && height > 0)
                _model.SetSize(width, height);
        }

        public override void Dispose()
        {
            _closeButton.Clicked -= OnClose;
            _acceptButton.Clicked -= OnAccept;
            _subscriptions.ForEach(s => s.TryDispose());
            _subscriptions.Clear();
            _model.Dispose();
            _realm.TryDispose();
        }
    }
}
