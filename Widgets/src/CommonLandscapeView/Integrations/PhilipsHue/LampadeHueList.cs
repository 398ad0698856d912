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
using Widgets.ByMeListWidget.ByMeRowWidget.LampadeHueRow;
using Widgets.CommonLandscapeView.Integrations.PhilipsHue.Lights.CreateApp;
using Widgets.CommonLandscapeView.Integrations.PhilipsHue.Lights.ModifyApp;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Widgets.CommonLandscapeView.Integrations.PhilipsHue
{
    /// <summary>
    /// The LampadeHue setting: the lights of the associated bridges (the lights function's
    /// SFE_State_CurrentLights), grouped under their lighting application (its row's edit key
    /// moves it to another room, ModifyAppAmbient), then the lights in none. A light's led key
    /// blinks it (SFE_Cmd_Blink); a free light's force key associates it: to an application of a
    /// type it is compatible with (SelectLightApplications), else to a new one named after it
    /// (PlacePhilipsHue). The rows follow the function's changes.
    /// </summary>
    public sealed class LampadeHueList : ByMeContentView
    {
        private readonly Realm _realm = ByMeRealmProvider.GetRealm();
        private readonly ObservableCollection<RowModel> _rows = new ObservableCollection<RowModel>();
        private readonly IDisposable _subscription;
        private SystemFunctionData _sf;
        private List<ApplicationHue> _applications = new List<ApplicationHue>();

        public LampadeHueList()
        {
            var list = new ByMeList { ItemsSource = _rows };
            list.IconTapped += OnIconTapped;
            Content = list;
            var lights = Queries.GetLightsHue(_realm);
            Populate(lights.FirstOrDefault());
            _subscription = lights.SubscribeForNotifications((s, c, e) => MainThread.BeginInvokeOnMainThread(() => Populate(s.FirstOrDefault())));
        }

        private void Populate(SystemFunctionData sf)
        {
            _sf = sf?.ToUnmanaged() as SystemFunctionData;
            var json = _sf?.States.FirstOrDefault(s => s.Sfetype == Constants.LightState.State_CurrentLights)?.Value;
            var lights = string.IsNullOrEmpty(json) ? new List<LightHue>() : LightsHueList.Parse(json).Lights.ToList();
            _applications = _realm.GetPhilipsHueApplicationList()?.Applications ?? new List<ApplicationHue>();
            _rows.Clear();
            foreach (var app in _applications)
            {
                _rows.Add(Row(app.GetLocalizedName(), null, app, r => r.IsGroupAssociateFirstRow = true));
                var members = lights.Where(l => l.ApplicationId == app.ApplicationId).ToList();
                members.ForEach(l => _rows.Add(Row(l.PhilipsName, l, app, r => { r.IsGroupAssociate = l != members.Last(); r.IsGroupAssociateLastRow = l == members.Last(); })));
            }
            foreach (var light in lights.Where(l => _applications.All(a => a.ApplicationId != l.ApplicationId)))
                _rows.Add(Row(light.PhilipsName, light, null, r => r.IsAssociate = false));
        }

        private static LampadeHueRowModel Row(string name, LightHue light, ApplicationHue app, Action<LampadeHueRowModel> layout)
        {
            var row = new LampadeHueRowModel
            {
                MainTextFormattedString = new List<(string, Color)> { (name, Color.White) },
                LightHue = light,
                ApplicationHue = app,
                IsRightButtonVisible = light != null,
                IsRightButtonEnabled = light != null,
                IsSecondRightButtonVisible = light != null,
                IsSecondRightButtonEnabled = light != null,
                IsThirdRightButtonVisible = light == null,
            };
            layout(row);
            return row;
        }

        private void OnIconTapped(object sender, ByMeRowIconTapped e)
        {
            if (!(e is LampadeHueRowIconTapped tapped))
                return;
            switch (tapped.Id)
            {
                case RowButton.RightButton when tapped.LightHue != null:
                    var blink = _sf?.Commands.FirstOrDefault(c => c.Sfetype == Constants.LightCommands.Cmd_Blink);
                    if (blink != null)
                        ConnectionSetupService.Instance.SendCommand(new BlinkCmd(tapped.LightHue.BridgeId, tapped.LightHue.LightId).Serialize(), blink, _sf.GatewayUid);
                    break;
                case RowButton.SecondRightButton when tapped.LightHue != null && tapped.ApplicationHue == null:
                    PhilipsHueDataStore.Instance.AssociationsLightHue = tapped.LightHue;
                    Application.Current.MainPage.Navigation.TryPushAsync(_applications.Any(a => tapped.LightHue.CompatibleAppTypes.Contains(a.ApplicationType))
                        ? new SelectLightApplications()
                        : (Page)new PlacePhilipsHue(tapped.LightHue.PhilipsName));
                    break;
                case RowButton.ThirdRightButton when tapped.ApplicationHue != null:
                    PhilipsHueDataStore.Instance.ApplicationHue = tapped.ApplicationHue;
                    Application.Current.MainPage.Navigation.TryPushAsync(new ModifyAppAmbient(tapped.ApplicationHue.EnvironmentId));
                    break;
            }
        }

        public override void Dispose()
        {
            _subscription.TryDispose();
            _realm.TryDispose();
        }
    }
}
