using System.Linq;
using ByMeLib.Database;
using ByMeLib.DataModel;
using Widgets.CommonLandscapeView.KNX;
using Widgets.CustomButton;
using Xamarin.Forms;
using Xunit;

namespace MobileByMe.Tests.Landscape
{
    public class KnxPanelTests
    {
        [Fact]
        public void EachElementDescribingAKnownTypeGetsATileShowingItsValue()
        {
            Forms.Init(new global::Android.App.Activity(), null);
            var realm = ByMeRealmProvider.GetRealm();
            realm.Write(() =>
            {
                var sf = new SystemFunctionData { Uid = "land1-knx", Idsf = 9801, Sftype = "SF_Automation", Sstype = "SS_Synoptic", UuidGateway = "gw-knx", Name = "Quadro" };
                sf.States.Add(new StateSFData { Uid = "land1-knx-switch", Idsf = 9801, Sfetype = "SFE_Synoptic_Switch", Value = "{\"name\":\"Luce\",\"type\":\"1001\",\"value\":\"On\",\"readonly\":\"false\"}" });
                sf.States.Add(new StateSFData { Uid = "land1-knx-temp", Idsf = 9801, Sfetype = "SFE_Synoptic_ValueTemp", Value = "{\"name\":\"Sala\",\"type\":\"9004\",\"value\":\"300\"}" });
                sf.States.Add(new StateSFData { Uid = "land1-knx-bad", Idsf = 9801, Sfetype = "SFE_Synoptic_Power", Value = "not a device" });
                sf.Commands.Add(new ActionCommand { Uid = "land1-knx-cmd", Idsf = 9801, Sfetype = "SFE_Synoptic_Switch" });
                realm.Add(sf);
            });

            var panel = new KnxManagementPanel("land1-knx");
            var tiles = ((FlexLayout)((ScrollView)((StackLayout)((AbsoluteLayout)panel.Content).Children[0]).Children[1]).Content).Children;

            Assert.Equal(2, tiles.Count);
            var switchButtons = ((Grid)tiles[0]).Children.OfType<CmdButton>().ToList();
            Assert.Equal(new[] { "Off", "On" }, switchButtons.Select(b => b.Cmd).OrderBy(c => c));
            Assert.True(switchButtons.Single(b => b.Cmd == "On").IsActive);
            Assert.Contains(((Grid)tiles[1]).Children.OfType<Label>(), l => l.Text == "300 lx");
        }

        /// <summary>
        /// A command tile's buttons fill its rows two by two from the top, in the order of its
        /// commands, and leave the bottom row to its name.
        /// </summary>
        [Fact]
        public void ACommandTilesButtonsFillItsRowsTwoByTwoAboveItsName()
        {
            Forms.Init(new global::Android.App.Activity(), null);
            var realm = ByMeRealmProvider.GetRealm();
            realm.Write(() =>
            {
                var sf = new SystemFunctionData { Uid = "land1-knx-modes", Idsf = 9802, Sftype = "SF_Automation", Sstype = "SS_Synoptic", UuidGateway = "gw-knx", Name = "Quadro modi" };
                sf.States.Add(new StateSFData { Uid = "land1-knx-modes-mode", Idsf = 9802, Sfetype = "SFE_Synoptic_Mode", Value = "{\"name\":\"Modo\",\"type\":\"20102\",\"value\":\"Auto\",\"readonly\":\"false\"}" });
                realm.Add(sf);
            });

            var panel = new KnxManagementPanel("land1-knx-modes");
            var tile = (Grid)((FlexLayout)((ScrollView)((StackLayout)((AbsoluteLayout)panel.Content).Children[0]).Children[1]).Content).Children.Single();

            var places = tile.Children.OfType<CmdButton>().OrderBy(Grid.GetRow).ThenBy(Grid.GetColumn).Select(b => (Grid.GetColumn(b), Grid.GetRow(b))).ToList();
            Assert.Equal(new[] { (0, 0), (1, 0), (0, 1), (1, 1), (0, 2) }, places);
            Assert.Equal(3, Grid.GetRow(tile.Children.OfType<Label>().Single()));
        }
    }
}
