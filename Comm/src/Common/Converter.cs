/*
 * Holds one shared set of Json.NET settings: metadata properties such as $type are ignored,
 * date-like strings stay strings unless a DateTime member is targeted (then offset-less values
 * count as UTC), and unknown JSON members raise an error.
 */
using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Comm.Common
{
    public static class Converter
    {
        public static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            MetadataPropertyHandling = MetadataPropertyHandling.Ignore,
            DateParseHandling = DateParseHandling.None,
            Converters =
            {
                new IsoDateTimeConverter
                {
                    DateTimeStyles = DateTimeStyles.AssumeUniversal
                }
            },
            MissingMemberHandling = MissingMemberHandling.Error
        };
    }
}
