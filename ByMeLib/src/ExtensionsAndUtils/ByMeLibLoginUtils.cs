using System;

namespace ByMeLib.ExtensionsAndUtils
{
    public static class ByMeLibLoginUtils
    {
        /// <summary>Id of the task the login runs on, so callbacks can tell it from data-getter tasks.</summary>
        public static int? MainTaskId { get; set; }
    }

    public static class EnumUtils
    {
        /// <summary>The member named value (any case); the default member when none is.</summary>
        public static T Parse<T>(string value) where T : struct, System.Enum =>
            System.Enum.TryParse(value, true, out T result) ? result : default;
    }
}
