/*
 * Realm-stored record keyed by a string Uid that links a weather-station id to user and gateway
 * ids.
 */
using Realms;

namespace ByMeLib.DataModel
{
    public class FavoriteWeatherStation : RealmObject
    {
        [PrimaryKey]
        public string Uid { get; set; }

        public string WeatherStationId { get; set; }

        public string UserId { get; set; }

        public string GatewayId { get; set; }
    }
}
