using System;
using System.Linq;
using ByMeLib.Database;
using ByMeLib.ExtensionsAndUtils;

namespace Widgets.CommonLandscapeView.SystemFunctionDetails.AlarmDetails
{
    /// <summary>
    /// Page shown while an alarm is going on: it disarms the area given, or every area when uid
    /// is null, and tells its opener when it closes.
    /// </summary>
    public class OnAlarmDetail : DisableAreasDetail
    {
        private bool _closed;

        public event EventHandler CloseAlarmDetailEvent;

        public OnAlarmDetail(string uid = null) : base(uid ?? AllAreasUid())
        {
        }

        /// <summary>The "all areas" function of the plant.</summary>
        private static string AllAreasUid()
        {
            var realm = ByMeRealmProvider.GetRealm();
            var uid = realm.GetAllSfData().ToList().FirstOrDefault(sf => sf.Sftype == "SF_SaiPlant" &&
                (sf.Sstype == "SS_SaiPlant_All" || sf.Sstype == "SS_SaiPlant_All_Seldatix2"))?.Uid;
            realm.TryDispose();
            return uid;
        }

        /// <summary>Closing the page disposes it; the opener hears of it once.</summary>
        public override void Dispose()
        {
            if (_closed)
                return;
            _closed = true;
            base.Dispose();
            CloseAlarmDetailEvent?.Invoke(this, EventArgs.Empty);
        }
    }
}
