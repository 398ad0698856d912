/*
 * Parses a JSON array of mode objects into a list of Mode instances.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ByMeLib.Models.ByAlarm
{
    public static class AvailableInsertMode
    {
        public static List<Mode> Parse(string json)
        {
            return JsonConvert.DeserializeObject<List<Mode>>(json);
        }
    }
}
