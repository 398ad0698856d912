namespace ByMeLib.DataModel
{
    public static class LocalizeableExtensions
    {
        /// <summary>
        /// The item's name in the current language from its gateway's dictionary, or its own name
        /// when the dictionary has none.
        /// </summary>
        public static string TryGetLocalizedName(this ILocalizeable item)
        {
            var localized = string.IsNullOrEmpty(item.DictKey) ? null : LangDictionaryManager.Instance.GetLocalizedString(item.DictKey, item.UuidGateway);
            return string.IsNullOrEmpty(localized) ? item.Name : localized;
        }
    }
}
