using System;
using System.Collections.Generic;
using System.Linq;
using static ByMeLib.Constants;
using ByMeLib.DataModel;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Database;
using ByMeLib.NavigationManager;
using ByMeLib.SFUtils;
using Realms;
using Syncfusion.DataSource.Extensions;
using System.Collections.ObjectModel;
using Widgets.ByMeListWidget;
using Widgets.ByMeListWidget.ByMeRowWidget.SensorRow;

namespace Widgets.CommonLandscapeView.Sensors
{
	public sealed class SensorsList: ByMeContentView
	{
		private readonly ObservableCollection<SensorsRowModel> _sensorsListFrontSource;
		private IList<SystemFunctionData> _sensorsList;
		private readonly IDisposable _sensorsSubscription;
		private readonly ItemsCategory _rootNavigationSection;
		private readonly Realm _realm;

        public SensorsList()
        {
            _realm = ByMeRealmProvider.GetRealm();
            _rootNavigationSection = NavigationManager.Instance.GetMainCategory();
            _sensorsListFrontSource = new ObservableCollection<SensorsRowModel>();

            var query = _realm.GetSensors();
            _sensorsSubscription = query.SubscribeForNotifications(UpdateCallback);
        }

        /// <summary>
        /// Only sensors valid for the root navigation section get a row. Invalid ones are skipped
        /// without notice.
        /// </summary>
        private void AddRow(SystemFunctionData sf)
        {
            var sensorData = new SensorData(sf);
            if (sensorData.IsValid(_rootNavigationSection))
            {
                _sensorsListFrontSource.Add(new SensorsRowModel(sensorData));
            }
        }

        private void ReorderSourceList()
        {
            // Recupera i dati processati dall'ObservableCollection
            var tmp = new List<SensorsRowModel>();
            _sensorsListFrontSource.ToList().ForEach(s => tmp.Add(s));
            
            List<SensorsRowModel> orderedList = tmp.OrderByMelveto();
            
            // Qui avviene la magia, viene svuotata la lista e poi vengono riaggiunti i
            // dati ordinati. Essendo un'ObservableCollection l'importante
            // è che dia il via al trigger del refresh della UI.
            _sensorsListFrontSource.Clear();
            // Clear raises a reset and each Add raises an add, so the bound list redraws in the
            // new order.
            orderedList.ToList().ForEach(s => _sensorsListFrontSource.Add(s));
        }
        /// <summary>
        /// Gestisce l'inserimento di un elemento nella lista sorgente.
        /// </summary>
        private void HandleInsertedIndex(SystemFunctionData sf)
        {
            AddRow(sf);
        }

        private void HandleDeletedIndex(int i)
        {
            // Indices outside the previous snapshot are ignored.
            if (i >= 0 && i < _sensorsList.Count)
            {
                SystemFunctionData element = _sensorsList.ToList().ElementAt(i);
                // Rows are matched by SfId, not by position, because the front list holds only
                // valid sensors and is reordered, so its indices differ from the Realm query's.
                SensorsRowModel row = _sensorsListFrontSource.FirstOrDefault(rm => rm.SensorData.SfId == element.Idsf);
                if (row != null)
                {
                    _sensorsListFrontSource.Remove(row);
                }
            }
        }

        private void HandleModifiedIndex(SystemFunctionData sf)
        {
            SensorData newData = new SensorData(sf);
            // A modified sensor with no row was invalid before. If it is valid now, AddRow adds
            // it.
            SensorsRowModel row = _sensorsListFrontSource.FirstOrDefault(x => x.SensorData.SfId == newData.SfId);
            if (row != null)
            {
                if (newData.IsValid(_rootNavigationSection))
                {
                    row.Update(newData);
                } else
                {
                    // Il modello è ancora utilizzato dal prospetto frontale, Se non fosse così il garbage collector lo distruggerebbe tranquillamente.
                    _sensorsListFrontSource.Remove(row);
                }
            } else
            {
                AddRow(sf);
            }
        }
        private readonly object updateLock = new object();
        private void UpdateCallback(IRealmCollection<SystemFunctionData> sender, ChangeSet changes, Exception error)
        {
            if (error != null)
            {
                // On error the callback returns before touching the rows or the snapshot, so both
                // stay as they were.
                return;
            }

            // Keeps one callback's delete, insert, reorder and snapshot steps from mixing with
            // another's.
            lock (updateLock)
            {
                // A null change set means the initial notification. The list view is created only
                // then, bound to the collection that later callbacks edit in place.
                if (changes == null)
                {
                    // First load, with detached objects as for the rows added later
                    sender.Select(sf => sf.ToUnmanaged() as SystemFunctionData).ToList().OrderByMelveto().ForEach(AddRow);
                    Content = new ByMeList
                    {
                        ItemsSource = _sensorsListFrontSource,
                        RowHeight = Convert.ToInt32(UIMeasure.ListRowsHeight + 10)
                    };
                }
                else
                {
                    // Deletions run first and look up the previous snapshot. Inserted and modified
                    // indices refer to the new collection and are read from sender.
                    changes?.DeletedIndices?.ForEach(HandleDeletedIndex);
                    // ToUnmanaged gives each row a detached object rather than a live Realm
                    // object.
                    changes?.InsertedIndices?.ForEach(index => HandleInsertedIndex(sender[index].ToUnmanaged() as SystemFunctionData));
                    changes?.NewModifiedIndices?.ForEach(index => HandleModifiedIndex(sender[index].ToUnmanaged() as SystemFunctionData));
                    // Only insertions and modifications can put rows out of place. A deletion
                    // keeps the remaining order, so no reorder is needed.
                    if ((changes?.InsertedIndices?.Length > 0) || (changes?.NewModifiedIndices?.Length > 0))
                    {
                        ReorderSourceList();
                    }
                }
                // Snapshot taken after the change set is applied, so the next callback's deleted
                // indices, which refer to the collection before that change, resolve against this
                // copy.
                _sensorsList = sender.Select(sf => sf.ToUnmanaged() as SystemFunctionData).ToList(); // aggiorno copia locale
            }
        }

        public override void Dispose()
		{
			_realm.TryDispose();
            Widgets.Common.Utils.FastCellCache
#pragma warning disable RCS1146
            // ReSharper disable once PossiblyImpureMethodCallOnReadonlyVariable
            ?.FlushAllCaches();
#pragma warning restore RCS1146
            _sensorsSubscription.TryDispose();
		}
    }

    internal static class SensorListExtensions
    {
        /// <summary>
        /// Ordina la lista dei sensori per ambiente: per prima metto gli altri, poi il meteo e poi i Knx.
        /// </summary>
        /// <param name="list">Lista sensori normali mista a quelli metereologici, senza alcun ordine.</param>
        /// <returns>Lista sensori normali mista a quelli metereologici ordinata secondo le specifiche.</returns>
        public static List<SystemFunctionData> OrderByMelveto(this List<SystemFunctionData> list)
        {
            var listOrdered = new List<SystemFunctionData>();
            list.Select(sf => sf.IdAmbient).Distinct().ToList().OrderBy(id => id).ForEach(ambient =>
            {
                var weatherAndShouldBeGoogle = list.Where(sf => sf.IdAmbient == ambient && sf.Sstype == "SS_Sensor_WeatherStation").OrderBy(sf => sf.Idsf).ToList();
                // Weather stations are removed first, so a KNX weather station lands only in the
                // weather group.
                var weatherAndKnxGoogle = list
                    .Except(weatherAndShouldBeGoogle)
                    .Where(sf => sf.IdAmbient == ambient && sf.IsKnxDevice)
                    .OrderBy(sf => sf.Idsf).ToList();
                // Others are whatever stays in this ambient after both groups are removed, so each
                // item lands in exactly one group.
                var others = list.Except(weatherAndKnxGoogle).Except(weatherAndShouldBeGoogle).Where(sf => sf.IdAmbient == ambient).OrderBy(sf => sf.Idsf).ToList();

                listOrdered.AddRange(others);
                listOrdered.AddRange(weatherAndShouldBeGoogle);
                listOrdered.AddRange(weatherAndKnxGoogle);
            });
            return listOrdered;
        }
        
        /// <summary>
        /// Ordina la lista dei sensori per ambiente: per prima metto gli altri, poi il meteo e poi i Knx.
        /// </summary>
        /// <param name="list">Lista sensori normali mista a quelli metereologici, senza alcun ordine.</param>
        /// <returns>Lista sensori normali mista a quelli metereologici ordinata secondo le specifiche.</returns>
        public static List<SensorsRowModel> OrderByMelveto(this List<SensorsRowModel> list)
        {
            var listOrdered = new List<SensorsRowModel>();
            list.Select(row => row.SensorData?.Sf?.IdAmbient).Distinct().ToList().OrderBy(idAmbient => idAmbient).ForEach(
                idAmbient =>
                {
                    var weatherAndShouldBeGoogle = list
                        .Where(row => row.SensorData?.Sf?.IdAmbient == idAmbient &&
                                      row.SensorData.Sf.Sstype == "SS_Sensor_WeatherStation")
                        .OrderBy(row => row.SensorData.SfId)
                        .ToList();
                    var weatherAndKnxGoogle = list
                        .Except(weatherAndShouldBeGoogle)
                        .Where(row => row.SensorData?.Sf?.IdAmbient == idAmbient && row.SensorData.Sf.IsKnxDevice)
                        .OrderBy(row => row.SensorData.SfId)
                        .ToList();
                    var others = list
                        .Except(weatherAndKnxGoogle)
                        .Except(weatherAndShouldBeGoogle)
                        .Where(row => row.SensorData?.Sf?.IdAmbient == idAmbient)
                        .OrderBy(row => row.SensorData.SfId).ToList();

                    listOrdered.AddRange(others);
                    listOrdered.AddRange(weatherAndShouldBeGoogle);
                    listOrdered.AddRange(weatherAndKnxGoogle);
                });

            return listOrdered;
        }
    }
}
