/*
 * Turns a settings entry into an icon tile. Update sets Title from the model's Category through a
 * fixed resource mapping. SetEnabled decides whether the tile is available from that category and
 * the gateway models currently connected. Gateway checks read ConnectionSetupService's live list
 * instead of the method argument, except in the users-and-permissions case. For the Hue lamps
 * category, the constructor queues a Realm subscription on the bridge configuration; each
 * notification recomputes Enabled, and Dispose releases the subscription.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.ComponentModel;
using static ByMeLib.Constants;
using ByMeLib.Resx;
using ByMeLib.Models;
using Comm.Log;

using ByMeLib.Connections;
using ByMeLib.DataModel;
using System.Linq;
using ByMeLib.ExtensionsAndUtils;
using Realms;
using Swordfish.NET.Collections;
using System.Reactive.Linq;
using ByMeLib;
using ByMeLib.Database;
using ByMeLib.Models.PhilipsHue;

namespace Widgets.IconWidget.ViewModels
{
    using static ObjectExtensions;

    /// <summary>
    /// Class that represent the presentation layer of SettingIconWidgetView
    /// </summary>
    ///   
    /// <inheritdoc />
    public sealed class SettingItemViewModel : IconWidgetViewModel
    {

        /// <summary>
        /// Represent the type of gateway connected
        /// </summary>
        private enum GwsType
        {
            /// <summary>
            /// Each member stands for a group of gateway model strings that CheckConnectedGws
            /// matches exactly.
            /// </summary>
            VG,
            SELDATIX,
            AG,
            BLEG,
            THERMOSTAT,
        }

        /// <summary>
        /// Subscription handle for Hue bridge configuration changes, assigned only for LampadeHue
        /// tiles and released in Dispose.
        /// </summary>
        private IDisposable _bridgeHueSub;

        /// <inheritdoc />
        public override bool SetEnabled(ConcurrentObservableCollection<IpcClient> connectedGateways)
        {
            // Fallback answer: true when an AG/AG+, BLEG or STW/STL gateway is connected. It is
            // used by the default case and by third-party integration.
            bool boolean = this.CheckConnectedGws(GwsType.AG) || this.CheckConnectedGws(GwsType.BLEG) || CheckConnectedGws(GwsType.THERMOSTAT);

            switch (Category)
            {
                // These categories do not depend on any gateway and are always enabled.
                case ItemsCategory.LocalSettings:
                case ItemsCategory.NetOptions:
                case ItemsCategory.InfoDevice:
                case ItemsCategory.GeneralOptions:
                case ItemsCategory.ChangeDefaultLauncher:
                case ItemsCategory.CameraOptions:
                case ItemsCategory.Abilitazioni:
                case ItemsCategory.ManageWebView:
                case ItemsCategory.ManageApps:
                case ItemsCategory.NotificationOptions:
                case ItemsCategory.Display:
                    return true;
                case ItemsCategory.VideoentryphoneOptions:
                    return this.CheckConnectedGws(GwsType.VG);
                case ItemsCategory.AlarmOptions:
                    return this.CheckConnectedGws(GwsType.SELDATIX);
                // Needs an AG or AG+ gateway and at least one associated bridge; without AG the
                // Realm lookup is skipped entirely.
                case ItemsCategory.LampadeHue:
                    return CheckConnectedGws(GwsType.AG) ? IsPHueBridgeAssociated() : false;
                // The only case that uses the connectedGateways argument: a gateway of any model
                // enables it, and an empty collection gives false.
                case ItemsCategory.GestioneUtentiEPermessi:
                    return connectedGateways.Count > 0;
                case ItemsCategory.ThirdPartyIntegration:
                    // Enabled on an IoT plant even with none of the fallback gateways connected.
                    return (ByMeLibUtils.IsPlantIoT() || boolean);
                // Example: SceneryOptions with only a VGIP connected leaves boolean false, so the
                // tile is disabled.
                default:
                    return boolean;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SettingItemViewModel"/> class.
        /// </summary>
        /// <param name="model">
        /// The model.
        /// </param>
        public SettingItemViewModel(ISystemFunction model) : base(model)
        {
            // Only the Hue lamps tile subscribes, because only its enabled state depends on stored
            // bridge data.
            if (Model.Category == ItemsCategory.LampadeHue)
            {
               // The handle is stored in a continuation, so it is set some time after the
               // constructor returns.
               RealmAsyncServiceProvider
                    .Instance.QueueSubscriptionAsync<SystemFunctionData>(Queries.GetConfigBridges, OnPhilipsHueBridgesNotification).ContinueWith(x => _bridgeHueSub = x.Result);
            }
        }

        /// <summary>
        /// Maps the category to a localized resource string; a category with no case gets an empty
        /// title.
        /// </summary>
        private string GetTitle()
        {
            switch (Model.Category)
            {
                case ItemsCategory.SettingsProgrammiLogici:
                    return AppResources.LogicProgramTitle;
                case ItemsCategory.GestioneUtentiEPermessi:
                    return AppResources.UsersAndPermissionsTitle;
                case ItemsCategory.VideoentryphoneOptions:
                    return AppResources.VideoEntryPhoneAgregatorTitle;
                case ItemsCategory.NetOptions:
                    return AppResources.NetOptionsTitle;
                case ItemsCategory.ManageWebView:
                    return AppResources.ManageWebViewTitle;
                case ItemsCategory.ManageApps:
                    return AppResources.ManageAppsTitle;
                case ItemsCategory.LocalSettings:
                    return AppResources.LocalSettings;
                case ItemsCategory.InfoDevice:
                    // The same category shows a plant title or a device title depending on whether
                    // the plant is IoT.
                    return ByMeLibUtils.IsPlantIoT() ? AppResources.InfoPlantTitle : AppResources.InfoDeviceTitle;
                case ItemsCategory.GeneralOptions:
                    return AppResources.GeneralOptionsTitle;
                case ItemsCategory.ChangeDefaultLauncher:
                    return AppResources.ChangeDefaultLauncher;
                case ItemsCategory.SceneryOptions:
                    return AppResources.SceneryTitle;
                case ItemsCategory.AlarmOptions:
                    return AppResources.ByAlarmOptionsTitle;
                case ItemsCategory.CameraOptions:
                    return AppResources.CameraOptionsTitle;
                case ItemsCategory.ClimaOptions:
                    return AppResources.ClimaOptionsTitle;
                case ItemsCategory.SensoriOptions:
                    return AppResources.SensoriOptionsTitle;
                case ItemsCategory.EnergyOptions:
                    return AppResources.EnergyOptionsTitle;
                case ItemsCategory.Abilitazioni:
                    return AppResources.AbilitazioniOptionsTitle;
                case ItemsCategory.ThirdPartyIntegration:
                    return AppResources.Integrazioni;
                case ItemsCategory.PhilipsHue:
                    return AppResources.PhilipsHue;
                case ItemsCategory.BridgeHue:
                    return AppResources.BridgeHue;
                case ItemsCategory.LampadeHue:
                    return AppResources.LampadeHue;
                case ItemsCategory.IrrigationOptions:
                    return AppResources.IrrigationTitle;
                case ItemsCategory.AmbientOptions:
                    return AppResources.AmbientOptionsTitle;
                case ItemsCategory.NotificationOptions:
                    return AppResources.NotificationOptionsTitle;
                case ItemsCategory.HomeKit:
                    return AppResources.HomeKitIcon;
                case ItemsCategory.Display:
                    return AppResources.Display;
                default:
                    return "";
            }
        }

        /// <summary>
        /// The check connected gws.
        /// </summary>
        /// <param name="gwsType">
        /// The gws type.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        private bool CheckConnectedGws(GwsType gwsType)
        {
            // If the service's collection is null, the ?. chain yields null and the == true
            // comparison turns every case into false.
            var connectedGws = ConnectionSetupService.Instance.ConnectedGateways;
            switch (gwsType)
            {
                // Models are compared as exact strings, and null entries in the collection are
                // skipped by gateway?.Model.
                case GwsType.VG:
                    return connectedGws?.Any(
                            gateway => gateway?.Model == "VG2F+"
                                       || gateway?.Model == "VGIP") == true;
                case GwsType.SELDATIX:
                    return connectedGws?.Any(
                            gateway => gateway?.Model == "SELDATIX"
                                       || gateway?.Model == "SELDATIX2") == true;
                case GwsType.AG:
                    return connectedGws?.Any(
                            gateway => gateway?.Model == "AG"
                                       || gateway?.Model == "AG+") == true;
                case GwsType.BLEG:
                    return connectedGws?.Any(
                            gateway => gateway?.Model == "BLEG") == true;
                case GwsType.THERMOSTAT:
                    return connectedGws?.Any(
                            gateway => gateway?.Model == "STW" || gateway?.Model == "STL") == true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// True only if the stored current-bridges state parses into a list with at least one
        /// associated bridge.
        /// </summary>
        private bool IsPHueBridgeAssociated()
        {
            // The Realm instance is opened just for this lookup and disposed when the using block
            // ends.
            using (var realm = ByMeRealmProvider.GetRealm(false))
            {
                var bridgesSf = Queries.GetConfigBridges(realm)
                    .FirstOrDefault();
                // Takes the value of the first state keyed SFE_State_CurrentBridges; missing
                // configuration or a missing state leaves null.
                var bridgesStorageValue = bridgesSf?.States.FirstOrDefault(s => Equals("SFE_State_CurrentBridges", s.Sfetype))?.Value;
                // A null parse result or a null Bridges list both lead to false on the next line.
                var bridges = BridgesList.Parse(bridgesStorageValue)?.Bridges;
                if (bridges == null) return false;
                return bridges.Any(b => b.Associated);
            }
        }

        /// <summary>
        /// On Philips Hue Bridges notification.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="changes">
        /// The changes.
        /// </param>
        /// <param name="error">
        /// The error.
        /// </param>
        private void OnPhilipsHueBridgesNotification(IRealmCollection<RealmObject> sender, ChangeSet changes, Exception error)
        {
            // Subscription errors are rethrown on the notification callback rather than being
            // ignored.
            if (error != null) throw error;

            // Recomputes with the service's current gateways, so a bridge becoming associated or
            // dissociated updates the tile.
            Enabled = SetEnabled(ConnectionSetupService.Instance.ConnectedGateways);
        }

        /// <inheritdoc />
        public override void Update(ISystemFunction sf)
        {
            base.Update(sf);

            // The title depends only on Model.Category and is set after the base update has run.
            this.Title = GetTitle();
        }


        /// <inheritdoc />
        public override void Dispose()
        {
            base.Dispose();
            // Releases the Hue subscription after the base cleanup; only LampadeHue tiles ever
            // have one.
            _bridgeHueSub.TryDispose();
        }
    }
}
