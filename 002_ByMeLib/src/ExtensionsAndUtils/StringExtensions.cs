namespace ByMeLib.ExtensionsAndUtils
{
    public static class StringExtensions
    {
        #region Public Extensions

        public static string ToStringId(this string value) => value?.Replace(" ", "")
                                                                     .Replace("'", "")
                                                                     .Replace("’", "")
                                                                     .Replace("\r", "")
                                                                     .Replace("\n", "");
        #endregion
    }
}
