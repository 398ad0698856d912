using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using ByMeLib;
using ByMeLib.Connections;
using ByMeLib.Database;
using ByMeLib.DataModel;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Models.PhilipsHue;
using Realms;
using Widgets.ByMeListWidget;
using Widgets.ByMeListWidget.ByMeRowWidget;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Widgets.CommonLandscapeView.Integrations.PhilipsHue
{
    /// <summary>
    /// The BridgeHue setting: one BridgeHueRow per Hue bridge the gateway sees (its bridges
    /// function's SFE_State_CurrentBridges); a row's key associates the bridge, or drops it when it
    /// is associated (SFE_Cmd_Associate). The rows follow the function's changes.
    /// </summary>
    public sealed class BridgeHueList : ByMeContentView
    {
        private readonly Realm _realm = ByMeRealmProvider.GetRealm();
        private readonly ObservableCollection<RowModel> _rows = new ObservableCollection<RowModel>();
        private readonly IDisposable _subscription;
        private IList<Bridge> _bridges = new List<Bridge>();
        private SystemFunctionData _sf;

        public BridgeHueList()
        {
            var list = new ByMeList { ItemsSource = _rows };
            list.IconTapped += OnIconTapped;
            Content = list;
            var bridges = Queries.GetConfigBridges(_realm);
            Populate(bridges.FirstOrDefault());
            _subscription = bridges.SubscribeForNotifications((s, c, e) => MainThread.BeginInvokeOnMainThread(() => Populate(s.FirstOrDefault())));
        }

        private void Populate(SystemFunctionData sf)
        {
            _sf = sf?.ToUnmanaged() as SystemFunctionData;
            _bridges = BridgesList.Parse(_sf?.States.FirstOrDefault(s => s.Sfetype == Constants.LightState.State_CurrentBridges)?.Value).Bridges;
            _rows.Clear();
            foreach (var bridge in _bridges)
                _rows.Add(new RowModel(RowCategory.BRIDGEHUE_ROW)
                {
                    MainText = new List<(string, Color)> { (bridge.BridgeId, Color.White) },
                    IsRightButtonVisible = true,
                    IsRightButtonEnabled = bridge.Connected,
                    IsRightButtonActive = bridge.Associated,
                });
        }

        private void OnIconTapped(object sender, ByMeRowIconTapped e)
        {
            var index = _rows.IndexOf((sender as BindableObject)?.BindingContext as RowModel);
            var command = _sf?.Commands.FirstOrDefault(c => c.Sfetype == Constants.LightCommands.Cmd_Associate);
            if (index < 0 || command == null)
                return;
            var bridge = _bridges[index];
            ConnectionSetupService.Instance.SendCommand(new Associate(bridge.Associated ? AssociateCmd.Delete : AssociateCmd.Add, bridge.BridgeId).Serialize(), command, _sf.GatewayUid);
        }

        public override void Dispose()
        {
            _subscription.TryDispose();
            _realm.TryDispose();
        }
    }
}
