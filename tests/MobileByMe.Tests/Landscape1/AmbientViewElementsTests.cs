using System.Linq;
using ByMeLib.Database;
using ByMeLib.DataModel;
using Widgets.CommonLandscapeView.Ambient.PersonalizzaAmbienti;
using Widgets.CustomButton;
using Xamarin.Forms;
using Xunit;

namespace MobileByMe.Tests.Landscape1
{
    public class AmbientViewElementsTests
    {
        [Fact]
        public void ChoosingElementsKeepsTheKeptOnesInPlaceDropsTheOthersAndAddsTheNewOnes()
        {
            Forms.Init(new global::Android.App.Activity(), null);
            var realm = ByMeRealmProvider.GetRealm();
            realm.Write(() =>
            {
                foreach (var uid in new[] { "land1b-kept", "land1b-dropped", "land1b-new" })
                    realm.Add(new SystemFunctionData { Uid = uid, Idsf = uid.Length * 1000 + uid[7], IdAmbient = 9801, Sftype = "SF_Light", Sstype = "SS_Light_Switch", Name = uid });
                var view = realm.Add(new AmbientViewDataModel("gw-land1b", 9801, "old-image"));
                view.Elements.Add(new AmbientViewElementModel { SfUniqueId = "land1b-kept", XPos = 7, YPos = 9 });
                view.Elements.Add(new AmbientViewElementModel { SfUniqueId = "land1b-dropped", XPos = 2, YPos = 1 });
            });

            var page = new ChooseElementsPage(new AmbientDataModel { IdAmbient = 9801, UuidGateway = "gw-land1b" }, "new-image", true);
            var navigation = new NavigationPage(new ContentPage());
            navigation.PushAsync(page).Wait();
            var layout = (StackLayout)page.Content;
            var rows = ((StackLayout)((ScrollView)layout.Children[1]).Content).Children.Cast<StackLayout>().ToList();
            Switch SwitchOf(string uid) => (Switch)rows.Single(r => ((Label)r.Children[0]).Text == uid).Children[1];
            Assert.True(SwitchOf("land1b-kept").IsToggled);
            Assert.False(SwitchOf("land1b-new").IsToggled);

            SwitchOf("land1b-dropped").IsToggled = false;
            SwitchOf("land1b-new").IsToggled = true;
            var accept = ((Grid)layout.Children[2]).Children.OfType<AcceptButton>().Single();
            accept.Clicked(accept, new EventArgsButtonClicked(global::Widgets.Effects.TouchAction.Up));

            var saved = realm.Find<AmbientViewDataModel>(AmbientViewDataModel.CreatePrimaryKey("gw-land1b", 9801));
            Assert.Equal("new-image", saved.Image);
            Assert.Equal(new[] { "land1b-kept", "land1b-new" }, saved.Elements.Select(e => e.SfUniqueId));
            Assert.Equal((7, 9), (saved.Elements[0].XPos, saved.Elements[0].YPos));
        }
    }
}
