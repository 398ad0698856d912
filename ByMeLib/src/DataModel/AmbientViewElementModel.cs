/*
 * Realm record for one element placed on an ambient view, storing its category as an int that the
 * Realm-ignored enum property reads and writes.
 */
using System;
using Realms;

namespace ByMeLib.DataModel
{
    public class AmbientViewElementModel : RealmObject
    {
        [PrimaryKey]
        public string Key { get; set; }
        public string SfUniqueId { get; set; }
        public int ItemCategoryInt { get; set; }
        public int XPos { get; set; }
        public int YPos { get; set; }
        public bool ShowConfiguration { get; set; }
        public AmbientViewElementModel()
        {
            // Each new element gets a fresh random GUID as its key.
            this.Key = Guid.NewGuid().ToString();
        }
        [Ignored]
        public Constants.ItemsCategory ItemCategory
        {
            get => (Constants.ItemsCategory)ItemCategoryInt;
            set => ItemCategoryInt = (int)value;
        }
    }
}
