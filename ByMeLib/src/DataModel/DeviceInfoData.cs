/*
 * Realm-stored settings record keyed by an integer, with a name, integer format codes, a language,
 * two long last-event values and a list of weather-station records.
 */
using ExpressMapper.Extensions;
using Realms;
using System.Collections.Generic;

namespace ByMeLib.DataModel
{
    public class DeviceInfoData : RealmObject
    {
        [PrimaryKey]
        public int PrimaryKey { get; set; }

        public string Name { get; set; }

        public int TemperatureType { get; set; }

        public int HourFormat { get; set; }

        public int DateFormat { get; set; }

        public long GatewayLastEvent { get; set; }

        public long SeldatixLastEvent { get; set; }

        public string Language { get; set; }

        /// <summary>
        /// Get-only, as Realm requires for to-many lists; only the copy constructor assigns it.
        /// </summary>
        public IList<FavoriteWeatherStation> FavoriteWeatherStations { get; }


        public DeviceInfoData() { }

        /// <summary>
        /// Copies every field from did, which must not be null; the list goes through
        /// ExpressMapper's Map instead of sharing the reference.
        /// </summary>
        public DeviceInfoData(DeviceInfoData did)
        {
            this.PrimaryKey = did.PrimaryKey;
            this.Name = did.Name;
            this.TemperatureType = did.TemperatureType;
            this.HourFormat = did.HourFormat;
            this.DateFormat = did.DateFormat;
            this.GatewayLastEvent = did.GatewayLastEvent;
            this.SeldatixLastEvent = did.SeldatixLastEvent;
            this.Language = did.Language;
            this.FavoriteWeatherStations = did.FavoriteWeatherStations.Map<IList<FavoriteWeatherStation>, IList<FavoriteWeatherStation>>();
        }

    }
}
