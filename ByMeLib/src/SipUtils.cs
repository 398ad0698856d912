/*
 * Picks the ringtone setting for an incoming SIP caller by mapping its id to a ringtone
 * association. A non-numeric id yields the Fuoriporta setting. A numeric id is matched against one
 * of two range tables, chosen by the isVgip flag or a plant-wide check, to yield Targa, Centralino
 * or Intercom. An id that falls in no range returns null, as does a missing setting.
 */
using System;
using System.Linq;
using static ByMeLib.Constants;
using ByMeLib.DataModel;
using ByMeLib.Database;
using ByMeLib.ExtensionsAndUtils;
using Comm.Log;
using Xamarin.Essentials;
using Xamarin.Forms;
using static Comm.Log.LogBroker;

namespace ByMeLib
{
    public class RegisterToSipChangedArg : EventArgs
    {
        public bool HasSipUser { get; set; }
    }

    public static class SipUtils
    {
        public static RingtonesSettings GetRingtoneBySipId(Realms.Realm r, string sipId, bool isVgip = false)
        {
            // Local predicate applied in memory after AsEnumerable, so it can log each setting it
            // inspects before testing for Targa.
            bool firstOrDefaultTarga(RingtonesSettings x)
            {
                LogBroker.Instance.TraceDebug($"RINGTONE - FirstOrDefault RingToneSettings Targa -> {x.SettingKey} | {x.TimeoutSec} | {x.CallRingtonesPath}");
                return x.SettingKey == (int)RingtonesSettings.RingtoneAssociation.Targa;
            }

            RingtonesSettings result = null;
            var query = Queries.GetRingtonesSettings(r);
            // id holds whether parsing succeeded; on failure intSipId is 0 and only the Fuoriporta
            // branch uses the result.
            var id = int.TryParse(sipId, out int intSipId);

            LogBroker.Instance.TraceDebug($"RINGTONE: Id - {intSipId} | sipId - {sipId} | isVgip = {isVgip} | IsVgIp = {Database.VideoGatewayHelper.IsVgip()}");

            if (!id)
            {
                result = query.FirstOrDefault(x => x.SettingKey == (int)RingtonesSettings.RingtoneAssociation.Fuoriporta);
            }
            else if (isVgip || ByMeLibUtils.IsVgIpInPlant())
            {
                // For example, 55010 gives Targa, 50100 gives Centralino and 300 gives Intercom,
                // while 45000 matches no range and leaves result null.
                if (intSipId >= 55001 && intSipId <= 59999)
                    result = query.AsEnumerable().FirstOrDefault(firstOrDefaultTarga);
                else if ((intSipId >= 50001 && intSipId <= 51024))
                    result = query.FirstOrDefault(x => x.SettingKey == (int)RingtonesSettings.RingtoneAssociation.Centralino);
                else if ((intSipId >= 1 && intSipId <= 40000) || (intSipId >= 60001 && intSipId <= 60999))
                    result = query.FirstOrDefault(x => x.SettingKey == (int)RingtonesSettings.RingtoneAssociation.Intercom);
            }
            else
            {
                // The table used without VG IP is narrower. 55200 alone or 55401 to 55404 give
                // Centralino, 55300 gives Intercom, and 300 matches nothing here.
                if (intSipId >= 55100 && intSipId <= 55115)
                    result = query.AsEnumerable().FirstOrDefault(firstOrDefaultTarga);
                else if ((intSipId >= 55401 && intSipId <= 55404) || intSipId == 55200)
                    result = query.FirstOrDefault(x =>
                        x.SettingKey == (int)RingtonesSettings.RingtoneAssociation.Centralino);
                else if ((intSipId >= 55201 && intSipId <= 55400) || (intSipId >= 60001 && intSipId <= 60999))
                    result = query.FirstOrDefault(x =>
                        x.SettingKey == (int)RingtonesSettings.RingtoneAssociation.Intercom);
            }

            return result;
        }
    }
}
