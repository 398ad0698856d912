using System;
using System.Linq;
using System.Threading;
using ByMeLib;
using ByMeLib.Database;
using ByMeLib.DataModel;
using Realms;
using Widgets.ByMeGridWidget;
using Widgets.IconWidget;
using Widgets.IconWidget.ViewModels;
using Widgets.IconWidgetsView;
using Widgets.ScrollingGridWidget;
using Xamarin.Forms;
using Xunit;

namespace MobileByMe.Tests.Widgets
{
    /// <summary>
    /// Icon tiles of the functions ByMeLib stores, and the navigation streams the grids show.
    /// </summary>
    public class IconWidgetTests
    {
        static SystemFunctionData Sf(string uid, string sfType, string ssType, string sfeType, string value)
        {
            var sf = new SystemFunctionData { Uid = uid, Idsf = Math.Abs(uid.GetHashCode()), Sftype = sfType, Sstype = ssType, Name = uid };
            sf.States.Add(new StateSFData { Uid = uid + "-" + sfeType, Sfetype = sfeType, Value = value });
            return sf;
        }

        [Fact]
        public void AStoredFunctionGetsTheStateShapeAndIconOfItsCategoryAndStatus()
        {
            Forms.Init(new global::Android.App.Activity(), null);

            var on = IconWidgetConverter.FromISystemFunction(Sf("l1", "SF_Light", "SS_Light_Switch", "SFE_State_OnOff", "On"));
            Assert.IsType<SystemFunctionDataViewModel>(on);
            Assert.Equal(IconWidgetState.Active, on.State);
            Assert.Equal(IconWidgetShape.Circle, on.Shape);
            Assert.Equal("SS_Light_DimmerRGB_State", on.SvgName);

            on.Update(Sf("l1", "SF_Light", "SS_Light_Switch", "SFE_State_OnOff", "Off"));
            Assert.Equal(IconWidgetState.NotActive, on.State);

            var shutter = IconWidgetConverter.FromISystemFunction(Sf("s1", "SF_Shutter", "SS_Shutter_Position", "SFE_State_Shutter", "50"));
            Assert.Equal("SS_Shutter_Position_34_66", shutter.SvgName);

            var zone = IconWidgetConverter.FromISystemFunction(Sf("c1", "SF_Clima", "SS_Clima_Zone", "SFE_State_OutStatus", "Heating"));
            Assert.Equal(IconWidgetState.Active, zone.State);
            Assert.Equal("SS_Clima_General_OutStatus_State", zone.SvgName);

            Assert.Equal("SFE_apriporta", IconWidgetConverter.FromISystemFunction(Sf("d1", "SF_Access", "SS_Access_Gate", "SFE_State_Access", "Closed")).SvgName);
            Assert.Equal("436_presenza", IconWidgetConverter.FromISystemFunction(Sf("p1", "SF_Access", "SS_Access_PresenceDetector", "SFE_State_Presence", "On")).SvgName);

            var area = IconWidgetConverter.FromISystemFunction(Sf("a1", "SF_Area", "SS_Area", "SFE_State_Status", "Alarm"));
            Assert.Equal(IconWidgetState.RedIcon, area.State);
        }

        [Fact]
        public void AStreamShowsItsQueryAndFollowsTheStoreAndASecondBuildReusesIt()
        {
            Forms.Init(new global::Android.App.Activity(), null);
            var sfType = "SF_Test" + Guid.NewGuid().ToString("N");
            var realm = ByMeRealmProvider.GetRealm();
            realm.Write(() => realm.Add(Sf(sfType + "1", sfType, "SS_Light_Switch", "SFE_State_OnOff", "On")));

            var factory = NavigationStreamFactory.Scenarios;
            NavigationStream shown = null;
            Action<(NavigationStream, object)> onSignal = s => shown = s.Item1;
            factory.Signal += onSignal;
            var key = ((Constants.ItemsCategory?)Constants.ItemsCategory.AggregatoreLuci, sfType, typeof(HomeItem), Constants.ItemsCategory.AggregatoreLuci);
            factory.Build(key, new System.Linq.Expressions.Expression<Func<Realm, IQueryable<RealmObject>>>[] { r => r.All<SystemFunctionData>().Where(x => x.Sftype == sfType) },
                null, null, this, false, hasPriority: true);

            Assert.NotNull(shown);
            Assert.Equal(new[] { sfType + "1" }, shown.Items.Select(x => x.ViewModel.Model.Uid).ToArray());

            realm.Write(() => realm.Add(Sf(sfType + "2", sfType, "SS_Light_Switch", "SFE_State_OnOff", "Off")));
            for (var i = 0; i < 50 && shown.Items.Count < 2; i++)
                Thread.Sleep(20);
            Assert.Equal(2, shown.Items.Count);

            var first = shown;
            shown = null;
            factory.Build(key, Array.Empty<System.Linq.Expressions.Expression<Func<Realm, IQueryable<RealmObject>>>>(), null, null, this, false);
            factory.Request(key, this);
            Assert.Same(first, shown);

            factory.Signal -= onSignal;
            factory.Invalidate(Constants.ItemsCategory.AggregatoreLuci);
        }

        [Fact]
        public void AGridTapSelectsOnlyTheTappedTileWhenItSelectsAndIsIgnoredWhenTapsAreOff()
        {
            Forms.Init(new global::Android.App.Activity(), null);
            var tiles = new[] { new NoSfIconWidgetViewModel { Title = "a" }, new NoSfIconWidgetViewModel { Title = "b" } };
            var grid = new ScrollingGrid { CustomSelectionBehavior = true, NoSFItemSource = tiles };
            var tapped = new System.Collections.Generic.List<string>();
            grid.ItemTapped += (s, e) => tapped.Add(e.ViewModel.Title);
            var views = ((Grid)((ScrollView)grid.Content).Content).Children.OfType<IconWidgetView>().ToList();

            views[1].TapCmd.Execute(views[1]);
            views[0].TapCmd.Execute(views[0]);
            Assert.Equal(new[] { "b", "a" }, tapped);
            Assert.True(tiles[0].IsSelected);
            Assert.False(tiles[1].IsSelected);

            grid.TapActionEnabled = false;
            views[1].TapCmd.Execute(views[1]);
            Assert.Equal(2, tapped.Count);
            Assert.True(tiles[0].IsSelected);
        }
    }
}
