/*
 * Stores a per-gateway language dictionary in Realm and converts a weekly schedule of day
 * intervals to and from JSON. A LangDictionaryModel owns its LangDictionaryItem entries, and its
 * cascade delete removes them before removing itself. LogicProgramProgrammingData parses incoming
 * JSON through LpProgrammingConverter, falls back to an empty schedule when parsing throws, and
 * then adds an empty entry for each absent day. ToJson writes the list back through the same
 * converter, so reading and writing share one "days" layout.
 */
using Newtonsoft.Json;
using Realms;
using SkiaSharp.Views.Forms;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms.Internals;
using PreserveAttribute = Realms.PreserveAttribute;

namespace ByMeLib.DataModel
{
    [Preserve(AllMembers = true)]
    public class LangDictionaryModel : RealmObject
    {
        /// <summary>
        /// The primary key means only one dictionary per gateway language can exist in the realm.
        /// </summary>
        [PrimaryKey, Preserve]
        public string GatewayLang { get; set; }
        [Preserve]
        public string Hash { get; set; }
        [Preserve]
        public IList<LangDictionaryItem> Items { get; }

        #region Public methods

        /// <summary>
        /// Realm removes only the object it is given, so each managed item is removed first and the
        /// parent last. Items that were never added to the realm are only dropped from the list.
        /// </summary>
        public void DeleteCascadeInWriteTransaction(Realm realm)
        {
            if (Items != null)
            {
                foreach (var i in Items)
                {
                    if (i.IsManaged)
                    {
                        realm.Remove(i);
                    }
                }

                Items?.Clear();
            }

            if (IsManaged)
            {
                realm.Remove(this);
            }
        }

        #endregion
    }

    [Preserve(AllMembers = true)]
    public class LangDictionaryItem : RealmObject
    {
        /// <summary>
        /// As the primary key, Key must be unique across the whole realm, not just within one
        /// dictionary.
        /// </summary>
        [PrimaryKey, Preserve]
        public string Key { get; set; }
        [Preserve]
        public string Value { get; set; }
    }

    public class LpProgrammingConverter : JsonConverter
    {
        private Constants.LogicProgramType lpType;
        public LpProgrammingConverter(Constants.LogicProgramType lpType)
        {
            this.lpType = lpType;
        }

        /// <summary>
        /// Writes one day as {"day":"monday","intervals":[{"start":..,"end":..}]}. The day name is
        /// the enum name in lower case, which is the same text MapJsonToType matches on when
        /// reading.
        /// </summary>
        private void SerializeDailyProgramming(JsonWriter w, DayTimeIntervals d)
        {
            w.WriteStartObject();
            w.WritePropertyName("day");
            var value = d.Day.ToString().ToLower();
            w.WriteValue(value);
            w.WritePropertyName("intervals");

            w.WriteStartArray();

            foreach (var timeInt in d.Intervals)
            {
                w.WriteStartObject();
                w.WritePropertyName("start");
                w.WriteValue(timeInt.Start);
                w.WritePropertyName("end");
                w.WriteValue(timeInt.End);
                w.WriteEndObject();
            }

            w.WriteEndArray();
            w.WriteEndObject();
        }

        /// <summary>
        /// Splits one interval into consecutive 10-minute slices, wrapping at 1440 minutes
        /// (midnight). For example, 23:50 to 00:20 walks 1430, 0, 10 and 20, which gives
        /// 23:50–00:00, 00:00–00:10 and 00:10–00:20. If either bound fails to parse or equals
        /// midnight, the list comes back empty.
        /// </summary>
        private IEnumerable<TimeInterval> To10MinsIntervals(TimeInterval i)
        {
            var intervals = new List<TimeInterval>();
            TimeSpan.TryParse(i.Start, System.Globalization.CultureInfo.InvariantCulture, out TimeSpan start);
            TimeSpan.TryParse(i.End, System.Globalization.CultureInfo.InvariantCulture, out TimeSpan end);

            if (start != TimeSpan.Zero && end != TimeSpan.Zero)
            {
                double startPoint = start.TotalMinutes;
                while ((int)startPoint != (int)end.TotalMinutes)
                {
                    var newStart = startPoint;
                    // The modulo keeps the running point inside one day, so an interval can run
                    // past midnight.
                    var newEnd = startPoint = (startPoint + 10) % 1440;

                    var toAdd = new TimeInterval
                    {
                        Start = StringUtils.ToHMins((int)newStart, Enum.ValueFormat.HMin),
                        End = StringUtils.ToHMins((int)newEnd, Enum.ValueFormat.HMin)
                    };
                    intervals.Add(toAdd);
                }
            }
            return intervals;
        }

        /// <summary>
        /// Only a List&lt;DayTimeIntervals&gt; produces output, and any other value writes nothing.
        /// Formatting.None keeps the JSON on one line, whatever setting the caller passed.
        /// </summary>
        public override void WriteJson(JsonWriter w, object value, JsonSerializer s)
        {
            var pwrDailyIntervals = value as List<DayTimeIntervals>;
            if (pwrDailyIntervals != null)
            {
                w.Formatting = Formatting.None;
                w.WriteStartObject();
                w.WritePropertyName("days");
                w.WriteStartArray();

                foreach (var d in pwrDailyIntervals)
                {
                    SerializeDailyProgramming(w, d);
                }
                w.WriteEndArray();
                w.WriteEndObject();
            }
        }

        /// <summary>
        /// The top-level token must be a JSON object, or JObject.Load throws. That exception
        /// reaches the LogicProgramProgrammingData constructor, which logs it. An object with no
        /// "days" property yields an empty list.
        /// </summary>
        public override object ReadJson(JsonReader r, Type objectType, object existingValue, JsonSerializer s)
        {
            var ret = new List<DayTimeIntervals>();
            var jArray = Newtonsoft.Json.Linq.JObject.Load(r);

            var weeklyProg = jArray["days"];
            if (weeklyProg != null)
                ret = MapJsonToType(weeklyProg);

            return ret;
        }

        /// <summary>
        /// Builds one DayTimeIntervals per array element. A day name that matches none of the cases
        /// leaves Day at its default value. An interval missing either "start" or "end" is skipped.
        /// Every interval that is kept is enabled and gets the same colour, and start and end are
        /// kept as text.
        /// </summary>
        private List<DayTimeIntervals> MapJsonToType(Newtonsoft.Json.Linq.JToken weeklyProg)
        {
            var ret = new List<DayTimeIntervals>();
            if (weeklyProg != null)
            {
                weeklyProg.ForEach(
                x =>
                {
                    var toAdd = new DayTimeIntervals();
                    var dayText = x["day"]?.ToString() ?? "";

                    switch (dayText)
                    {
                        case "monday":
                            toAdd.Day = Enum.DayOfTheWeek.Monday;
                            break;
                        case "tuesday":
                            toAdd.Day = Enum.DayOfTheWeek.Tuesday;
                            break;
                        case "wednesday":
                            toAdd.Day = Enum.DayOfTheWeek.Wednesday;
                            break;
                        case "thursday":
                            toAdd.Day = Enum.DayOfTheWeek.Thursday;
                            break;
                        case "friday":
                            toAdd.Day = Enum.DayOfTheWeek.Friday;
                            break;
                        case "saturday":
                            toAdd.Day = Enum.DayOfTheWeek.Saturday;
                            break;
                        case "sunday":
                            toAdd.Day = Enum.DayOfTheWeek.Sunday;
                            break;
                    }

                    // The colour is computed once per day and shared by all of that day's
                    // intervals.
                    var color = Helper.UIHelper.AssignT3.ToSKColor();

                    var intervals = x["intervals"];
                    if (intervals != null)
                    {
                        intervals.ForEach(y =>
                        {
                            var start = y["start"];
                            var end = y["end"];

                            if (start != null && end != null)
                            {
                                var toAddInterval = new TimeInterval()
                                {
                                    Start = start.ToString(),
                                    End = end.ToString(),
                                    Enabled = true,
                                    Color = color
                                };

                                toAdd.Intervals.Add(toAddInterval);
                            }
                        });
                    }

                    ret.Add(toAdd);
                });
            }
            return ret;
        }

        /// <summary>
        /// Restricts the converter to the exact list type that the programming data serializes.
        /// </summary>
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(List<DayTimeIntervals>);
        }
    }

    public class LogicProgramProgrammingData : IJsonProgrammable
    {
        private readonly Constants.LogicProgramType _lpType;

        public List<DayTimeIntervals> Programming { get; set; }

        /// <summary>
        /// Deserialization errors never escape the constructor: the warning is logged and
        /// Programming becomes empty. FillMissingDays then runs in every case, so callers always
        /// get a list with an entry for each day that was absent.
        /// </summary>
        public LogicProgramProgrammingData(string json, Constants.LogicProgramType lpType)
        {
            _lpType = lpType;
            try
            {
                Programming = JsonConvert.DeserializeObject<List<DayTimeIntervals>>(json, new LpProgrammingConverter(lpType));
            }
            catch (Exception e)
            {
                Comm.Log.LogBroker.Instance.TraceWarning("Incoming Json has an incorrect format, unable to map logic program programming \n" + e.StackTrace);
                Programming = new List<DayTimeIntervals>();
            }

            FillMissingDays();
        }

        /// <summary>
        /// Goes through the seven System.DayOfWeek values cast to the library's day enum. Each
        /// absent day is placed at the index equal to its numeric value, or appended when the list
        /// is shorter. For example, with three entries, a missing day of value 1 is inserted at
        /// index 1, while a missing day of value 5 is appended.
        /// </summary>
        private void FillMissingDays()
        {
            foreach (ByMeLib.Enum.DayOfTheWeek x in System.Enum.GetValues(typeof(DayOfWeek)).Cast<ByMeLib.Enum.DayOfTheWeek>())
            {
                var toFind = Programming.FirstOrDefault(y => y.Day == x);
                if (toFind == null)
                {
                    var toAdd = new DayTimeIntervals
                    {
                        Day = x,
                        Intervals = new List<TimeInterval>()
                    };
                    var intPoint = (int)x;
                    if (intPoint >= Programming.Count)
                        Programming.Add(toAdd);
                    else
                        Programming.Insert(intPoint, toAdd);
                }
            }
        }

        public void SyncJsonProgramming()
        {
        }

        public void SyncProgramming()
        {
        }

        public string ToJson()
        {
            // Uses the same converter as the constructor, so the output has the "days" wrapper
            // that ReadJson expects.
            return JsonConvert.SerializeObject(Programming, new LpProgrammingConverter(_lpType));
        }
    }
}
