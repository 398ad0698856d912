using System;
using System.Linq;
using ByMeLib;
using ByMeLib.Database;
using ByMeLib.DataModel;
using ByMeLib.NavigationManager;
using Realms;
using Xunit;

namespace MobileByMe.Tests.ByMeLib
{
    /// <summary>
    /// The navigation stack through NavigationManager, and a store-backed query over the object store.
    /// </summary>
    public class NavigationAndQueriesTests
    {
        private static NavigationToken Token(ISystemFunction item) =>
            new NavigationToken(item, item.Category.ToString(), Enumerable.Empty<System.Linq.Expressions.Expression<Func<Realm, IQueryable<RealmObject>>>>(),
                                Enumerable.Empty<System.Linq.Expressions.Expression<Func<Realm, IQueryable<RealmObject>>>>());

        [Fact]
        public void PushStacksALevelReplacesASiblingAndPopDropsAForwardLevel()
        {
            var nav = NavigationManager.Instance;
            nav.Reset();
            Assert.Single(nav.Stack);

            nav.Push(Token(new HomeItem(Constants.ItemsCategory.Esplora)));
            var gestisci = Token(new HomeItem(Constants.ItemsCategory.Gestisci));
            nav.Push(gestisci);
            Assert.Equal(2, nav.Stack.Count);
            Assert.Same(gestisci, nav.HeadBehavior.Value);

            nav.Push(Token(new ActionCommand { Uid = "gw-1-SFE_Cmd_OnOff", Idsf = 1, Sfetype = "SFE_Cmd_OnOff" }));
            Assert.Equal(3, nav.Stack.Count);

            nav.Pop();
            Assert.Equal(2, nav.Stack.Count);
            Assert.Same(gestisci, nav.HeadBehavior.Value);
        }

        [Fact]
        public void OutputControlsAreOnlyThatTypeOrderedByAmbientThenId()
        {
            var config = new RealmConfiguration($"queries-{Guid.NewGuid():N}.db");
            using (var realm = Realm.GetInstance(config))
            {
                realm.Write(() =>
                {
                    realm.Add(new SystemFunctionData { Uid = "a", Idsf = 7, Sftype = "SF_OutputControl", IdAmbient = 2 });
                    realm.Add(new SystemFunctionData { Uid = "b", Idsf = 9, Sftype = "SF_OutputControl", IdAmbient = 1 });
                    realm.Add(new SystemFunctionData { Uid = "c", Idsf = 3, Sftype = "SF_OutputControl", IdAmbient = 2 });
                    realm.Add(new SystemFunctionData { Uid = "d", Idsf = 1, Sftype = "SF_Light", IdAmbient = 1 });
                });

                Assert.Equal(new[] { "b", "c", "a" }, realm.GetOutputControls().Select(sf => sf.Uid).ToArray());
            }
            Realm.DeleteRealm(config);
        }

        [Fact]
        public void ANewDigitalCameraLeavesTheEntryphoneFunctionsStored()
        {
            int plateIdsf;
            using (var realm = ByMeRealmProvider.GetRealm())
            {
                var cameraIds = Queries.GetAllVideoentryphone(realm).Where(c => c.Sftype == "SF_Digital_Camera").Select(c => c.Idsf).ToList();
                plateIdsf = Enumerable.Range(1, cameraIds.Count + 1).First(id => !cameraIds.Contains(id));
                realm.Write(() => realm.Add(new SfDataVideoEntryphone { Idsf = plateIdsf, Sftype = "SF_Plate", Name = "Plate", UuidGateway = "vgip-queries" }, true));
            }

            DataManager.Instance.SaveDigitalCamera("Garden", "rtsp://127.0.0.1/garden", null);

            using (var realm = ByMeRealmProvider.GetRealm())
            {
                var plate = Queries.GetAllVideoentryphone(realm).FirstOrDefault(c => c.Idsf == plateIdsf);
                var camera = Queries.GetAllVideoentryphone(realm).FirstOrDefault(c => c.Sftype == "SF_Digital_Camera" && c.Name == "Garden");
                Assert.Equal("SF_Plate", plate?.Sftype);
                Assert.NotNull(camera);
                realm.Write(() => { realm.Remove(plate); realm.Remove(camera); });
            }
        }
    }
}
