using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using ByMeLib.Database;
using ByMeLib.DataModel;
using Comm.IPConnector.Response;
using Comm.IPConnector.ResponseResult;
using Widgets.ByMeListWidget;
using Widgets.ByMeListWidget.ByMeRowWidget.SceneryRow;
using Widgets.CommonLandscapeView.SceneryWizardLandscape;
using Widgets.IconWidget.ViewModels;
using Xamarin.Essentials;
using Xunit;

namespace MobileByMe.Tests.Landscape
{
    public class SceneryWizardModelTests
    {
        private static SystemFunctionDataViewModel Function(int idsf, string sftype) =>
            new SystemFunctionDataViewModel(new SystemFunctionData { Uid = $"land2-wizard-{idsf}", Idsf = idsf, Sftype = sftype, Name = $"f{idsf}" });

        [Fact]
        public void ASceneryIsSentWithEachChosenFunctionOnceAndItsKeysWithoutRepeats()
        {
            var model = new SceneryWizardModel(null);
            model.SelectedLights.Add(Function(11, "SF_Light"));
            model.SelectedShutters.Add(Function(12, "SF_Shutter"));
            model.SelectedShutters.Add(Function(11, "SF_Light"));

            Assert.Equal(new[] { 11, 12 }, model.GetSfIds());

            model.SetPhysicActivator(5, "SFE_Cmd_UpKey_ActiveScene", true);
            model.SetPhysicActivator(5, "SFE_Cmd_DownKey_ActiveScene", true);
            model.SetPhysicActivator(5, "SFE_Cmd_UpKey_ActiveScene", true);
            model.SetPhysicActivator(5, "SFE_Cmd_UpKey_ActiveScene", false);
            var key = Assert.Single(model.GetAllActivators());
            Assert.Equal("SFE_Cmd_DownKey_ActiveScene", key.Sfetype);
            Assert.Equal("Execute", key.Value);
            Assert.True(model.CanGoAhead);

            // "No key" (id 0) drops every key chosen before.
            model.SetPhysicActivator(0, string.Empty, true);
            Assert.Empty(model.GetAllActivators());
        }

        [Fact]
        public void ASceneryPutOnTheHomeOfAPlantWithoutFavouritesIsSavedAsItsFirst()
        {
            var plant = $"plant-{Guid.NewGuid():N}";
            var previous = Preferences.Get("PersistentPlantUid", string.Empty);
            Preferences.Set("PersistentPlantUid", plant);
            const int idsf = 90471;
            int? Favourite()
            {
                using var realm = ByMeRealmProvider.GetRealm();
                return realm.GetFavouritesFor().ToList().FirstOrDefault(f => f.UniqueId == idsf.ToString())?.OrderView;
            }
            try
            {
                var created = new CreateSceneResponse { Source = "land2-gw" };
                created.Result.Add(new CreateSceneResult { Idsf = idsf, Sftype = "SF_Scene", Name = "Evening" });
                DataManager.CreateScenery(created, idsf, 1, new List<string> { "11" }, null, true);
                Assert.Equal(1, Favourite());

                DataManager.UpdateScenery(idsf, "Evening", 1, new[] { "11" }, false);
                Assert.Null(Favourite());
                DataManager.UpdateScenery(idsf, "Late evening", 2, new[] { "11", "12" }, true);
                Assert.Equal(1, Favourite());
                using var realm = ByMeRealmProvider.GetRealm();
                var scenery = realm.Find<SceneryData>(idsf);
                Assert.Equal("Late evening", scenery.Name);
                Assert.Equal(new[] { "11", "12" }, scenery.Sflist);
            }
            finally
            {
                using (var realm = ByMeRealmProvider.GetRealm())
                    realm.Write(() =>
                    {
                        realm.RemoveRange(realm.All<FavouriteModel>().Where(f => f.PlantUid == plant));
                        realm.RemoveRange(realm.All<SceneryData>().Where(s => s.Idsf == idsf));
                    });
                Preferences.Set("PersistentPlantUid", previous);
            }
        }

        [Fact]
        public void ByAlarmAreasNoneAndAllStandAloneAndAllMeansEveryAreaForEachEvent()
        {
            var model = new SceneryWizardModel(null);
            model.SetSaiArea(3, true);
            model.SetSaiArea(4, true);
            model.SetSaiEvent("SFE_Cmd_Armed_ActiveScene", true);

            // Picking "all" replaces the single areas and the events chosen for them.
            model.SetSaiArea(1, true);
            Assert.Equal(new[] { 1 }, model.SelectedSaiAreas);
            Assert.Empty(model.SelectedSaiEvents);
            Assert.True(model.CanGoAhead);

            model.SetSaiEvent("SFE_Cmd_Armed_ActiveScene", true);
            model.SetSaiEvent("SFE_Cmd_Disarmed_ActiveScene", true);
            model.BuildSaiActivators(new[] { 3, 4, 7 });
            Assert.Equal(6, model.Scenario.SelectedSaiActivators.Count);
            Assert.Equal(new[] { 3, 4, 7 }, model.Scenario.SelectedSaiActivators.Select(a => a.Idsf).Distinct());

            // A single area after "all" drops "all".
            model.SetSaiArea(4, true);
            Assert.Equal(new[] { 4 }, model.SelectedSaiAreas);
        }

        /// <summary>
        /// The scenes list keeps its rows in the scenes' order: a scene stored between two others
        /// is listed between them, and removing the last one takes its own row.
        /// </summary>
        [Fact]
        public void TheScenesListTakesAStoredSceneInItsPlaceAndARemovedOnesOwnRow()
        {
            Xamarin.Forms.Forms.Init(new global::Android.App.Activity(), null);
            var realm = ByMeRealmProvider.GetRealm();
            realm.Write(() =>
            {
                realm.Add(new SceneryData { Idsf = 99801, Name = "Morning" });
                realm.Add(new SceneryData { Idsf = 99803, Name = "Night" });
            });
            // The list lives on the main thread, as in the app, and hears each change there once the write is done.
            SceneryList list = null;
            IEnumerable<SceneryRowModel> rows = null;
            OnMain(() => { list = new SceneryList(); rows = ((ByMeList)list.Content).ItemsSource.OfType<SceneryRowModel>(); });
            try
            {
                OnMain(() => realm.Write(() => realm.Add(new SceneryData { Idsf = 99802, Name = "Evening" })));
                OnMain(() => Assert.Equal(new[] { 99801, 99802, 99803 }, rows.Select(r => r.IdSf).Where(id => id > 99800)));

                OnMain(() => realm.Write(() => realm.Remove(realm.Find<SceneryData>(99803))));
                OnMain(() => Assert.Equal(new[] { 99801, 99802 }, rows.Select(r => r.IdSf).Where(id => id > 99800)));
            }
            finally
            {
                OnMain(() => list.Dispose());
                realm.Write(() =>
                {
                    foreach (var idsf in new[] { 99801, 99802, 99803 })
                        if (realm.Find<SceneryData>(idsf) is SceneryData scene)
                            realm.Remove(scene);
                });
            }
        }

        /// <summary>Runs the step on the main thread after what was posted there before it, and waits for it.</summary>
        internal static void OnMain(Action step)
        {
            Exception failure = null;
            using var done = new ManualResetEventSlim();
            new global::Android.OS.Handler(global::Android.OS.Looper.MainLooper).Post(() =>
            {
                try { step(); }
                catch (Exception e) { failure = e; }
                finally { done.Set(); }
            });
            Assert.True(done.Wait(TimeSpan.FromSeconds(10)));
            if (failure != null)
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(failure).Throw();
        }
    }
}
