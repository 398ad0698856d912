using System.Collections.Generic;
using Realms;

namespace ByMeLib.DataModel
{
    /// <summary>
    /// An entry of the home screen: a menu (Gestisci, Esplora, Personalizza), the home itself or
    /// an app shortcut. ItemCategory holds the item's category number, HomeCategory the home list
    /// it is shown in (the menus in Main, the others under their own number); app shortcuts also
    /// carry the app's package.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class HomeItem : RealmObject, ISystemFunction
    {
        [PrimaryKey]
        public string Uid { get; set; }

        public int HomeCategory { get; set; }

        public int ItemCategory { get; set; }

        public string Title { get; set; }

        public string PackageName { get; set; }

        [Preserve]
        public HomeItem() { }

        public HomeItem(Constants.ItemsCategory category, string title = null, string packageName = null)
        {
            ItemCategory = (int)category;
            HomeCategory = category.IsOneOfMainCategories() && !category.IsHome() ? (int)Constants.Category.Main : ItemCategory;
            Title = title ?? category.ToString();
            PackageName = packageName;
            Uid = packageName == null ? ItemCategory.ToString() : ItemCategory + "|" + packageName;
        }

        public HomeItem(HomeItem item)
        {
            Uid = item.Uid;
            HomeCategory = item.HomeCategory;
            ItemCategory = item.ItemCategory;
            Title = item.Title;
            PackageName = item.PackageName;
        }

        [Ignored]
        public bool PopForwardLevel => false;

        public Constants.ItemsCategory Category => (Constants.ItemsCategory)ItemCategory;

        public string Id => Uid;

        public string GatewayUid => null;

        public string SubCategory => null;

        public IList<ActionCommand> Commands => new List<ActionCommand>();

        public IList<StateSFData> States => new List<StateSFData>();

        public int CompareTo(ISystemFunction other) => Uid == other.Uid ? 0 : -1;
    }
}
