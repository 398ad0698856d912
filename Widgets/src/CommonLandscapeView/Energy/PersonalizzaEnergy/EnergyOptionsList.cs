/*
 * Shows a list of editable energy-setting rows (draw limitation, maximum draw value and a counter
 * row) built from Realm data, and keeps them current through Realm change notifications. The
 * constructor opens a realm, creates the list and calls UpdateEnergyList with subscribe set, which
 * registers three notification subscriptions, adds the rows and then binds them to the list. Each
 * later callback calls UpdateEnergyList without subscribing, so the rows already in the collection
 * only get their description and disabled state refreshed. Tapping a row's icon pushes a settings
 * page chosen by the row's category. Dispose releases the subscriptions, the realm and the tap
 * handler.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using ByMeLib.DataModel;
using ByMeLib.Database;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Helper;
using ByMeLib.Resx;
using Realms;
using Widgets.ByMeListWidget;
using Widgets.ByMeListWidget.ByMeRowWidget;
using Widgets.ByMeListWidget.ByMeRowWidget.EditRow;
using Widgets.Common;
using Xamarin.Forms;

namespace Widgets.CommonLandscapeView.Energy.PersonalizzaEnergy
{
    public sealed class EnergyOptionsList : ByMeContentView
    {
        /// <summary>
        /// Row models bound to the list; after binding, callbacks change these objects in place or
        /// remove them instead of rebuilding the collection.
        /// </summary>
        private readonly ObservableCollection<RowModel> _energyOptionsListSource;
        /// <summary>
        /// Notification tokens are kept so Dispose can release them; they stay active until then.
        /// </summary>
        private IDisposable _energySubscription;
        private IDisposable _limitazionePrelievoSubscription;
        private IDisposable _energySettingsSubscription;
        private ByMeList _energyOptionsList;
        /// <summary>
        /// Blocks further taps while a page is being opened; it is cleared only once a page has
        /// been pushed.
        /// </summary>
        private bool _isIconTapped;
        /// <summary>
        /// Opened in the constructor, used for the first queries and subscriptions, and disposed in
        /// Dispose.
        /// </summary>
        private readonly Realm _realm;
        public EnergyOptionsList()
        {
            _realm = ByMeRealmProvider.GetRealm();
            _energyOptionsListSource = new ObservableCollection<RowModel>();

            Utils.SafeViewInitialization(() =>
            {
                _energyOptionsList = new ByMeList();
                _energyOptionsList.IconTapped += EnergyOptionsList_IconTapped;
                Content = _energyOptionsList;
                // The first call adds the rows and subscribes; every later call comes from a
                // callback and only updates rows.
                UpdateEnergyList(_realm, true);
            });
        }

        /// <summary>
        /// Queries the load-control functions, the load functions and the settings, optionally
        /// subscribes to all three, and then adds or updates the rows. The realm passed in is
        /// either the constructor's realm or the one owning the notifying collection.
        /// </summary>
        private void UpdateEnergyList(Realm realm, bool subscribe = false)
        {
            var energyControlFunctions = Queries.GetEnergySystemFunctions(realm)
                .Where(sf => sf.Sstype == "SS_Energy_LoadControl1P" ||
                             sf.Sstype == "SS_Energy_LoadControl3P" ||
                             sf.Sstype == "SS_Energy_LoadControl1PProduction" ||
                             sf.Sstype == "SS_Energy_LoadControl3PProduction");
            // When no energy settings record exists, one is saved before the settings query below
            // runs.
            if (!Queries.GetEnergySettingsData(realm).Any())
            {
                DataManager.SaveEnergySettings(new EnergyData(3));
            }

            var energyLoadsFunctions = Queries.GetEnergySystemFunctions(realm)
                .Where(sf => sf.Sstype == "SS_Energy_Load");

            var energySettings = Queries.GetEnergySettingsData(realm);

            if (subscribe)
            {
                // Each result set gets its own callback. The control and settings callbacks react
                // only to modifications, and the loads callback also reacts to inserts and
                // deletions.
                _energySubscription = energyControlFunctions.SubscribeForNotifications(EnergyControlCallback);
                _limitazionePrelievoSubscription = energyLoadsFunctions.SubscribeForNotifications(LimitazionePrelievoCallback);
                _energySettingsSubscription = energySettings.SubscribeForNotifications(LocalDbCallback);
            }

            // Only the first matching control function supplies the threshold; update mode is the
            // opposite of subscribe.
            AddOrUpdateSettingRows(energyControlFunctions.FirstOrDefault(), energyLoadsFunctions, !subscribe);
            
            if (subscribe)
            {
                // Bound only after the rows are added, so the list first appears already filled.
                _energyOptionsList.ItemsSource = _energyOptionsListSource;
            }
        }

        private void AddOrUpdateSettingRows(SystemFunctionData energyControl, IQueryable<SystemFunctionData> energyLoads, bool update = false)
        {
            // On the first call this order sets the row order: draw limitation, then maximum draw,
            // then counters.
            AddOrUpdateDrawLimitation(energyLoads, update);
            AddOrUpdateDrawMaxValue(energyControl, update);
            AddOrUpdateCountersValue(update);
        }

        private void AddOrUpdateDrawLimitation(IQueryable<SystemFunctionData> energyLoads, bool update = false)
        {
            // Counts loads whose SFE_State_Load state exists and is not "Auto on"; loads without
            // that state are not counted. For example, loads in "Auto on", "Off" and with no state
            // give 1, which picks the singular text.
            var countLoadControledLoads = 0;
            foreach (var load in energyLoads)
            {
                var state = load.States.FirstOrDefault(s => s.Sfetype == "SFE_State_Load");
                if (state != null && state.Value != "Auto on")
                {
                    countLoadControledLoads++;
                }
            }

            var description = new List<(string,Color)>
            {
                (AppResources.EnergyFirstSettingDescription, UIHelper.LightGray),
                countLoadControledLoads == 1
                    ? (countLoadControledLoads + " " + AppResources.ExcludingLine, UIHelper.Yellow)
                    : (countLoadControledLoads + " " + AppResources.ExcludingLines, UIHelper.Yellow)
            };

            // The row is disabled when there are no loads at all.
            var isDisable = !energyLoads.Any();

            var drawLimitation = new List<(string,Color)>
            {
                (AppResources.EnergyFirstSettingTitle, Color.White)
            };

            AddOrUpdateRow(drawLimitation, description, EditRowCategory.LimitazionePrelievo, isDisable, update);
        }

        private void AddOrUpdateDrawMaxValue(SystemFunctionData energyControl, bool update = false)
        {
            var state = energyControl?.States.FirstOrDefault(s => s.Sfetype == "SFE_State_GlobalThreshold");
            double[] drawValueArray = state?.Value.TrimStart('[').TrimEnd(']').Split(',').Where(s => s != "")
                .Select(v => Convert.ToDouble(v, System.Globalization.CultureInfo.InvariantCulture))
                .ToArray();
            // Defaults shown in kW when no threshold value is available.
            double minDrawValue = 4.5;
            double maxDrawValue = 6;
            // Values are stored as min then max and divided by 1000 for display in kW, e.g.
            // [3000,4500] gives min 3 kW and max 4.5 kW; a single value is used for both.
            if (drawValueArray != null && drawValueArray.Length > 0)
            {
                minDrawValue = drawValueArray[0] / 1000;
                // Math.Min picks index 1 when two or more values exist and index 0 when there is
                // one.
                maxDrawValue = drawValueArray[Math.Min(1, drawValueArray.Length - 1)] / 1000;
            }
            
            var drawMaxValue = new List<(string,Color)>
            {
                (AppResources.EnergyThirdSettingTitle, Color.White)
            };
            
            // The description shows the maximum first, then the minimum.
            var description = new List<(string,Color)>
            {
                (AppResources.EnergyThirdSettingDescription1, UIHelper.LightGray), 
                (maxDrawValue + " kW", UIHelper.Yellow),
                (", " + AppResources.EnergyThirdSettingDescription2, UIHelper.LightGray),
                (minDrawValue + " kW", UIHelper.Yellow)
            };
            
            AddOrUpdateRow(drawMaxValue, description, EditRowCategory.ValoreMaxPrelievo, false, update);
        }

        private void AddOrUpdateCountersValue(bool update = false)
        {
            // A separate realm is opened here and disposed at the end of this method, independent
            // of _realm.
            var realm = ByMeRealmProvider.GetRealm();
            var energyMeterFunction = Queries.GetEnergySystemFunctions(realm).Where(sf => sf.Sstype == "SS_Energy_MeasureCounter");
            if (energyMeterFunction.Any())
            {
                var counterValue = new List<(string,Color)>
                {
                    (AppResources.EnergyFifthSettingTitle, Color.White)
                };
                
                var description = new List<(string,Color)>
                {
                    (AppResources.EnergyFifthSettingDescription, UIHelper.LightGray) 
                };

                // In update mode this only refreshes an existing counter row; it does not add one.
                AddOrUpdateRow(counterValue, description, EditRowCategory.ModificaContaimpulsi, false, update);
            }
            else
            {
                // Without a counter function the row is taken out of the list.
                RemoveRow(EditRowCategory.ModificaContaimpulsi);
            }

            realm.TryDispose();
        }

        private void EnergyControlCallback(IRealmCollection<SystemFunctionData> sender, ChangeSet changes, Exception error)
        {
            if (error != null) return;
            if (changes == null) return;
            // Inserts and deletions alone do not refresh the rows for control functions.
            if (changes.ModifiedIndices.Length == 0) return;
            // The realm comes from the first element, so an empty collection causes no refresh.
            var realm = sender?.FirstOrDefault()?.Realm;
            if (realm != null)
            {
                UpdateEnergyList(realm);
            }
        }

        private void LimitazionePrelievoCallback(IRealmCollection<SystemFunctionData> sender, ChangeSet changes, Exception error)
        {
            if (error == null)
            {
                if (changes != null)
                {
                    // Any change to the loads can alter the excluded-line count or whether the row
                    // is disabled, so all three kinds trigger a refresh.
                    if (changes.ModifiedIndices.Length != 0 ||
                        changes.InsertedIndices.Length != 0 ||
                        changes.DeletedIndices.Length != 0)
                    {
                        var realm = sender?.FirstOrDefault()?.Realm;
                        if (realm != null)
                        {
                            UpdateEnergyList(realm);
                        }
                    }
                }
            }
        }

        private void LocalDbCallback(IRealmCollection<EnergyData> sender, ChangeSet changes, Exception error)
        {
            if (error != null) return;
            if (changes == null) return;
            // Like the control callback, only modified settings records trigger a refresh.
            if (changes.ModifiedIndices.Length == 0) return;
            var realm = sender?.FirstOrDefault()?.Realm;
            if (realm != null)
            {
                UpdateEnergyList(realm);
            }
        }

        /// <summary>
        /// In update mode only IsDisabled and Description change, mainText is ignored, and nothing
        /// happens if no row has the category. Otherwise a new EditRowModel is appended at the end.
        /// </summary>
        private void AddOrUpdateRow(List<(string, Color)> mainText, List<(string, Color)> description, EditRowCategory editRowCategory, bool isDisable, bool update = false)
        {
            if (update)
            {
                // The cast assumes every row is an EditRowModel; any other RowModel would throw
                // InvalidCastException.
                var item = _energyOptionsListSource.FirstOrDefault(row => ((EditRowModel)row).EditCategory == editRowCategory);
                if (item != null)
                {
                    item.IsDisabled = isDisable;
                    item.Description = description;
                }
            }
            else
            {
                var limitazionePrelievoRowModel = new EditRowModel(true)
                {
                    MainText = mainText,
                    Description = description,
                    EditCategory = editRowCategory,
                    IsDisabled = isDisable
                };
                _energyOptionsListSource.Add(limitazionePrelievoRowModel);
            }
        }
        
        private void RemoveRow(EditRowCategory editCategory)
        {
            // Finds the first row with the category using the same cast as AddOrUpdateRow; an
            // absent row leaves the list unchanged.
            var rowToRemove = _energyOptionsListSource.FirstOrDefault(row => ((EditRowModel)row).EditCategory == editCategory);
            if (rowToRemove != null)
            {
                _energyOptionsListSource.Remove(rowToRemove);
            }
        }

        private void EnergyOptionsList_IconTapped(object sender, ByMeRowIconTapped e)
        {
            if (e is EditRowIconTapped editRowIconTapped)
            {
                if (!_isIconTapped)
                {
                    _isIconTapped = true;
                    // The mapping also covers categories this list never adds, so those entries
                    // are reached only if such rows exist. Any other category maps to null.
                    IEnergySettingsPage energyPage = editRowIconTapped.EditRowCategory switch
                    {
                        EditRowCategory.LimitazionePrelievo =>
                            new LimitazionePrelievoPage.LimitazionePrelievo(),
                        EditRowCategory.ValoreMaxProduzione => new ValoreMaxProduzione(),
                        EditRowCategory.ValoreMaxPrelievo => new ValoreMaxPrelievo(),
                        EditRowCategory.ValoreMaxAccumulo => new ValoreMaxAccumulo(),
                        EditRowCategory.ModificaContaimpulsi => new ModificaContaimpulsi(),
                        _ => null
                    };
                    if (energyPage != null)
                    {
                        // TryPushAsync is not awaited; the flag is cleared as soon as the push has
                        // started.
                        Navigation.TryPushAsync((ContentPage)energyPage);
                        _isIconTapped = false;
                    }
                }
            }
        }

        /// <summary>
        /// Releases the notification tokens before the realm they were created on, then detaches
        /// the tap handler from the list held in Content.
        /// </summary>
        public override void Dispose()
        {
            Utils.FastCellCache?.FlushAllCaches();
            _energySubscription.TryDispose();
            _energySettingsSubscription.TryDispose();
            _limitazionePrelievoSubscription.TryDispose();
            _realm.TryDispose();
            ((ByMeList)Content).IconTapped -= EnergyOptionsList_IconTapped;
        }
    }
}
