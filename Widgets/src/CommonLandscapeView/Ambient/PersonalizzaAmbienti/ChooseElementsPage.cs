using System.Collections.Generic;
using System.Linq;
using ByMeLib;
using ByMeLib.Database;
using ByMeLib.DataModel;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Helper;
using ByMeLib.Resx;
using Widgets.ByMeGridWidget;
using Widgets.CustomButton;
using Xamarin.Forms;
using static ByMeLib.Constants;

namespace Widgets.CommonLandscapeView.Ambient.PersonalizzaAmbienti
{
    /// <summary>
    /// The room's functions that its ambient view shows, one switch each (on for those it shows
    /// already). Accepting saves the view on the given image (or keeps its image when none is
    /// given): kept elements stay where they were, new ones are laid out in rows after them.
    /// </summary>
    public class ChooseElementsPage : ByMeContentPage
    {
        private const int ElementsInARow = 4;

        private readonly AmbientDataModel _ambient;
        private readonly string _imageName;
        private readonly List<(string Uid, ItemsCategory Category, Switch Switch)> _choices = new List<(string, ItemsCategory, Switch)>();

        public ChooseElementsPage(AmbientDataModel ambient, string imageName, bool isModifiedFlow)
        {
            NavigationPage.SetHasNavigationBar(this, false);
            _ambient = ambient;
            _imageName = imageName;

            var realm = ByMeRealmProvider.GetRealm();
            var shown = realm.Find<AmbientViewDataModel>(AmbientViewDataModel.CreatePrimaryKey(ambient.UuidGateway, ambient.IdAmbient))
                ?.Elements.Select(e => e.SfUniqueId).ToList() ?? new List<string>();
            var rows = new StackLayout();
            foreach (var sf in realm.GetSFItemsWithAmbientIDForAmbientView(ambient.IdAmbient).ToList())
            {
                var choice = new Switch { IsToggled = shown.Contains(sf.Uid) };
                _choices.Add((sf.Uid, sf.Category, choice));
                var row = new StackLayout { Orientation = StackOrientation.Horizontal };
                row.Children.Add(new Label { Text = sf.Name, TextColor = Color.White, HorizontalOptions = LayoutOptions.FillAndExpand });
                row.Children.Add(choice);
                rows.Children.Add(row);
            }
            realm.TryDispose();

            var close = new CloseButton { Style = UIHelper.PoupUpButtonStyle };
            close.Clicked += (s, e) => Navigation.RemovePage(this);
            var accept = new AcceptButton { Style = UIHelper.PoupUpButtonStyle };
            accept.Clicked += async (s, e) =>
            {
                Save();
                await Navigation.PopToRootAsync();
            };
            var buttons = new Grid();
            buttons.Children.Add(close, 0, 0);
            buttons.Children.Add(accept, 1, 0);

            var layout = new StackLayout { BackgroundColor = UIHelper.DarkGray };
            layout.Children.Add(new Label { Text = AppResources.Elements, TextColor = Color.White, FontSize = UIMeasure.BigFontSize_Default });
            layout.Children.Add(new ScrollView { Content = rows, VerticalOptions = LayoutOptions.FillAndExpand });
            layout.Children.Add(buttons);
            Content = layout;
        }

        private void Save()
        {
            var chosen = _choices.Where(c => c.Switch.IsToggled).ToList();
            var realm = ByMeRealmProvider.GetRealm();
            realm.Write(() =>
            {
                var view = realm.Find<AmbientViewDataModel>(AmbientViewDataModel.CreatePrimaryKey(_ambient.UuidGateway, _ambient.IdAmbient));
                if (view == null)
                    view = realm.Add(new AmbientViewDataModel(_ambient.UuidGateway, _ambient.IdAmbient, _imageName));
                else if (_imageName != null)
                    view.Image = _imageName;
                view.IsAmbientViewEnabled = true;

                foreach (var element in view.Elements.Where(e => chosen.All(c => c.Uid != e.SfUniqueId)).ToList())
                {
                    view.Elements.Remove(element);
                    if (element.IsManaged)
                        realm.Remove(element);
                }

                var landscape = UIMeasure.DeviceType.IsLandscapeDevice();
                var index = view.Elements.Count;
                foreach (var choice in chosen.Where(c => view.Elements.All(e => e.SfUniqueId != c.Uid)))
                {
                    view.Elements.Add(new AmbientViewElementModel
                    {
                        SfUniqueId = choice.Uid,
                        ItemCategoryInt = (int)choice.Category,
                        XPos = (landscape ? 2 : 1) + (landscape ? 5 : 3) * (index % ElementsInARow),
                        YPos = 1 + 3 * (index / ElementsInARow),
                        ShowConfiguration = choice.Category == ItemsCategory.Aoip
                    });
                    index++;
                }
            });
            realm.TryDispose();
            NavigationStreamFactory.AmbientView.Invalidate(ItemsCategory.Ambiente);
        }
    }
}
