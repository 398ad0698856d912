using Realms;

namespace ByMeLib.DataModel
{
    /// <summary>
    /// An item the user pinned as a favourite under a parent (null for the home), in a plant,
    /// at position OrderView. UniqueId identifies the item within its category.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class FavouriteModel : RealmObject
    {
        [PrimaryKey]
        public string UniqueId { get; set; }

        public string ParentUniqueId { get; set; }

        public int ItemsCategoryInt { get; set; }

        [Ignored]
        public Constants.ItemsCategory ItemsCategory
        {
            get => (Constants.ItemsCategory)ItemsCategoryInt;
            set => ItemsCategoryInt = (int)value;
        }

        public string PlantUid { get; set; }

        public int OrderView { get; set; }

        public bool IsPlateCamera { get; set; }

        public FavouriteModel() { }

        public FavouriteModel(FavouriteModel favourite)
        {
            UniqueId = favourite.UniqueId;
            ParentUniqueId = favourite.ParentUniqueId;
            ItemsCategoryInt = favourite.ItemsCategoryInt;
            PlantUid = favourite.PlantUid;
            OrderView = favourite.OrderView;
            IsPlateCamera = favourite.IsPlateCamera;
        }
    }
}
