using System;
using System.Collections.Generic;
using System.Linq;
using ByMeLib.Connections;
using ByMeLib.Database;
using ByMeLib.DataModel;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Resx;
using Comm.Log;
using Widgets.CommonLandscapeView.SystemFunctionDetails.CommonDetails.MultipleActionDetail;
using Widgets.IconWidget;
using Widgets.IconWidget.ViewModels;
using Xamarin.Forms;
using static ByMeLib.Constants;

namespace Widgets.CommonLandscapeView.SystemFunctionDetails.ShutterDetails
{
    /// <summary>
    /// A shutter or curtain that reports no position: up, stop and down, each sent at once as
    /// SFE_Cmd_ShutterWithoutPosition (a subclass adds its own actions). Editing a scenario,
    /// accept and close raise their events.
    /// </summary>
    public class ShutterWithoutPositionDetail : ScenarioDetailPage
    {
        private readonly string _uid;
        private readonly MultipleActionDetail _detail;
        private readonly List<IconWidgetView> _icons = new List<IconWidgetView>();

        public ShutterWithoutPositionDetail(IconWidgetViewModel iconWidget, bool isScenario, bool isCurtain) : base(isScenario)
        {
            _uid = iconWidget?.Model?.Uid;
            NavigationPage.SetHasNavigationBar(this, false);
            _detail = new MultipleActionDetail
            {
                ShowAcceptButton = isScenario,
                Title = iconWidget?.Title ?? (isCurtain
                    ? AppResources.ShutterWithoutPositionDetailCurtainTitle
                    : AppResources.ShutterWithoutPositionDetailShutterTitle)
            };
            AddActions();
            _detail.AddIconCommands(_icons);
            _detail.CloseButtonEvent += OnClose;
            _detail.AcceptButtonEvent += OnAccept;
            Content = _detail;
        }

        /// <summary>The shutter's up, stop and down.</summary>
        protected virtual void AddActions()
        {
            AddAction(ImageSourceItem.ShutterUp, AppResources.ShutterIncrease, ShutterCommand.Cmd_ShutterWithoutPosition, "Up");
            AddAction(ImageSourceItem.ShutterStop, AppResources.ShutterStop, ShutterCommand.Cmd_ShutterWithoutPosition, "Stop");
            AddAction(ImageSourceItem.ShutterDown, AppResources.ShutterDecrease, ShutterCommand.Cmd_ShutterWithoutPosition, "Down");
        }

        protected void AddAction(string svgName, string title, string commandType, string value)
        {
            var icon = new IconWidgetView
            {
                ViewModel = new IconWidgetViewModel
                {
                    State = IconWidgetState.NotActive,
                    Shape = IconWidgetShape.Circle,
                    SvgName = svgName,
                    Title = title,
                    IsTrasparent = false
                },
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            icon.TapCmd = new Command(_ => Send(commandType, value));
            _icons.Add(icon);
        }

        /// <summary>Sends the value with the function's command of that type, when it has one.</summary>
        private void Send(string commandType, string value)
        {
            var realm = ByMeRealmProvider.GetRealm();
            var item = realm.GetShutters().ToList().FirstOrDefault(s => s.Uid == _uid);
            var command = item?.Commands?.FirstOrDefault(c => commandType.Equals(c.Sfetype));
            if (command != null)
                ConnectionSetupService.Instance.SendCommand(value, command, item.GatewayUid);
            else
                LogBroker.Instance.TraceError($"No command {commandType} found for this Item");
            realm.TryDispose();
        }

        public override void Dispose()
        {
            _detail.CloseButtonEvent -= OnClose;
            _detail.AcceptButtonEvent -= OnAccept;
            _icons.ForEach(i => i.TryDispose());
        }
    }
}
