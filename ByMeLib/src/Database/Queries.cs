/*
 * Builds Realm LINQ queries over ambients, ambient views, users, video door entry functions, voice
 * mail and video messages, with static and extension-method forms that take the open Realm. Most
 * methods return a lazy IQueryable that filters on type strings, ids, gateway uuids or the current
 * main plant uid, and several chain onto GetAllVideoentryphone or GetAllAmbientDataModel. The two
 * VG2F builders instead materialise several of these queries into one combined list. Single-item
 * lookups use FirstOrDefault and give null when nothing matches.
 */
using System.Collections.Generic;
using System.Linq;
using ByMeLib.DataModel;
using Realms;

namespace ByMeLib.Database
{
    public static partial class Queries
    {
        private static bool _showPhilipsHue;

        private static bool _showHomeKit;

        #region Plant

        #region Ambient


        /// <summary>
        /// The root ambient is the row whose parent id and own id are both zero; any other row with
        /// a zero parent is a child of it.
        /// </summary>
        public static IQueryable<AmbientDataModel> GetAmbientRoot(Realm r)
        {
            return GetAllAmbientDataModel(r).Where(a => a.IdParent == 0 && a.IdAmbient == 0);
        }

        public static IQueryable<AmbientDataModel> GetAmbients(Realm r)
        {
            return GetAllAmbientDataModel(r).OrderBy(a => a.IdAmbient);
        }

        public static IQueryable<AmbientDataModel> GetAGAmbient(Realm r)
        {
            // Keeps only ambients with a non-negative id, sorted ascending, so rows with negative
            // ids never reach the caller.
            return GetAllAmbientDataModel(r).Where(a => a.IdAmbient >= 0).OrderBy(a => a.IdAmbient);
        }

        public static IQueryable<AmbientDataModel> GetAmbientsByIdParent(Realm r, int idParent)
        {
            // Excluding IdAmbient 0 keeps the root out of the results when idParent is 0;
            // otherwise the root, whose parent is also 0, would be listed as its own child.
            return GetAllAmbientDataModel(r).Where(a => a.IdParent == idParent && a.IdAmbient != 0).OrderBy(a => a.IdAmbient);
        }

        public static IQueryable<AmbientDataModel> GetAmbientById(Realm r, int id)
        {
            return GetAllAmbientDataModel(r).Where(a => a.IdAmbient == id);
        }

        public static IQueryable<AmbientDataModel> GetAmbientsByGateway(Realm r, string gateway)
        {
            return GetAllAmbientDataModel(r).Where(a => a.UuidGateway == gateway);
        }

        #endregion

        #region AmbientView

        public static IQueryable<AmbientViewDataModel> GetAmbientViewById(this Realm r, int id, string ambientUuidGateway)
        {
            // Both the ambient id and the gateway uuid must equal the arguments, so the same id
            // under another gateway is not returned.
            var ambientView = r.All<AmbientViewDataModel>().Where(a => a.IdAmbient == id && a.UuidGateway == ambientUuidGateway);

            return ambientView;
        }
        
        public static IQueryable<AmbientViewDataModel> GetAmbientViews(Realm r)
        {
            var ambientView = r.All<AmbientViewDataModel>();

            return ambientView;
        }
        public static IQueryable<UpdateGwxPopupVisibilityModel> GetUpdateGwxPopupVisibilityByUid(this Realm r, string uid)
        {
            return r.All<UpdateGwxPopupVisibilityModel>().Where(m => m.GwxUid == uid);
        }

        #endregion

        #endregion

        #region User

        /// <summary>
        /// No ordering is applied, so this is whichever user the Realm yields first, or null when
        /// the User table is empty.
        /// </summary>
        public static User GetLastUser(Realm r)
        {
            return GetUsers(r).FirstOrDefault();
        }

        public static IQueryable<User> GetUsers(Realm r)
        {
            return r.All<User>();
        }

        #endregion

        #region SystemFunction

        /// <summary>
        /// Gathers nine groups into one list. Each step puts the new group in front of what is
        /// already gathered (group.Concat(result)), so the final order is the reverse of the calls:
        /// plates, access SIP, access, lights SIP, lights, various actuators, mobile, cameras and
        /// finally intercoms. Each group keeps its own sort. A group whose query is null is skipped
        /// through ?. and the null check. Each step calls ToList, so every query runs at once and
        /// the returned list does not follow later Realm changes.
        /// </summary>
        public static IEnumerable<ISystemFunctionData> GetSystemFunctionDataVG2F(this Realm r)
        {
            List<ISystemFunctionData> result = new List<ISystemFunctionData>() ;

            var resultVg2F = GetVideoentryphoneIntercoms(r)?.ToList<ISystemFunctionData>();
            if (resultVg2F != null)
            {
                result = resultVg2F.Concat(result).ToList();
            }
            var sfVg2F = GetVideoentryphoneCamera(r)?.ToList<ISystemFunctionData>();
            if (sfVg2F != null)
            {
                result = sfVg2F.Concat(result).ToList();
            }

            var sfVg2F2 = GetVideoentryphoneMobile(r)?.ToList<ISystemFunctionData>();
            if (sfVg2F2 != null)
            {
                result = sfVg2F2.Concat(result).ToList();
            }
            var sfVg2F3 = GetVariousActuators(r)?.ToList<ISystemFunctionData>();
            if (sfVg2F3!=null)
            {
                result = sfVg2F3.Concat(result).ToList();
            }

            var sfVg2F4 = GetActuatorLights(r)?.ToList<ISystemFunctionData>();

            if (sfVg2F4!=null)
            {
                result = sfVg2F4.Concat(result).ToList();
            }

            var sfVg2F5 = GetActuatorLightsSip(r)?.ToList<ISystemFunctionData>();
            if (sfVg2F5!=null)
            {
                result = sfVg2F5.Concat(result).ToList();
            }
            var sfVg2F6 = GetActuatorAccess(r)?.ToList<ISystemFunctionData>();
            if (sfVg2F6!=null)
            {
                result = sfVg2F6.Concat(result).ToList();
            }
            var sfVg2F7 = GetActuatorAccessSip(r)?.ToList<ISystemFunctionData>();
            if (sfVg2F7!=null)
            {
                result = sfVg2F7.Concat(result).ToList();
            }

            var sfCommonPlates = GetVideoentryphonePlates(r)?.ToList<ISystemFunctionData>();
            if (sfCommonPlates!=null)
            {
                result = sfCommonPlates.Concat(result).ToList();
            }

            return result;
        }

        /// <summary>
        /// Same prepend pattern as GetSystemFunctionDataVG2F but with only three groups, giving
        /// plates first, then cameras, then intercoms.
        /// </summary>
        public static IEnumerable<ISystemFunctionData> GetSystemFunctionDataVG2FForEnable(Realm r)
        {
            List<ISystemFunctionData> result = new List<ISystemFunctionData>();

            var resultVg2f = GetVideoentryphoneIntercoms(r)?.ToList<ISystemFunctionData>();
            if (resultVg2f!=null)
            {
                result = resultVg2f.Concat(result).ToList();
            }

            var sfVg2F = GetVideoentryphoneCamera(r)?.ToList<ISystemFunctionData>();
            if (sfVg2F!=null)
            {
                result = sfVg2F.Concat(result).ToList();
            }

            var sfCommonPlates = GetVideoentryphonePlates(r)?.ToList<ISystemFunctionData>();
            if (sfCommonPlates!=null)
            {
                result = sfCommonPlates.Concat(result).ToList();
            }

            return result;
        }

        public static IQueryable<SystemFunctionData> GetVideoDoorEntrySystem(this Realm r)
        {
            // Matches only the video door entry system function with the 2F or the Sip subtype;
            // any other subtype of that function is left out.
            return GetAllSfData(r).Where(sf => (sf.Sftype == "SF_VideoDoorEntrySystem" && 
                                                (sf.Sstype == "SS_VideoDoorEntrySystem_2F" || sf.Sstype == "SS_VideoDoorEntrySystem_Sip")));
        }

        #region Videoentryphone

        public static IQueryable<SfDataVideoEntryphone> GetAllVideoentryphone(this Realm r)
        {
            return r.All<SfDataVideoEntryphone>();
        }

        public static IQueryable<SfDataVideoEntryphone> GetAllVideoentryphoneByTarget(Realm r, string target)
        {
            return GetAllVideoentryphone(r).Where(sf => sf.UuidGateway == target);
        }

        public static IQueryable<SfDataVideoEntryphone> GetAllVideoentryphoneComms(this Realm r)
        {
            // Five communication types; unlike the per-type queries below, no ordering is applied.
            return GetAllVideoentryphone(r).Where(sf => sf.Sftype == "SF_Intercom" || sf.Sftype == "SF_MTS" || sf.Sftype == "SF_Mobile" || sf.Sftype == "SF_Plate" || sf.Sftype == "SF_Porter");
        }

        public static SfDataVideoEntryphone GetVideoentryphoneById(Realm r, int id)
        {
            var sfvideo = GetAllVideoentryphone(r);
            // Returns the first entry with a matching Idsf, or null when there is none.
            return sfvideo?.FirstOrDefault(sf => sf.Idsf == id);
        }

        #region C2CleFF

        public static IQueryable<SfDataVideoEntryphone> GetVideoentryphoneIntercoms(this Realm r)
        {
            // Intercom and MTS entries share this list, sorted by ambient and then by Idsf within
            // each ambient.
            return GetAllVideoentryphone(r).Where(sf => sf.Sftype == "SF_Intercom" || sf.Sftype == "SF_MTS").OrderBy(sf => sf.IdAmbient).ThenBy(sf => sf.Idsf);
        }

        public static IQueryable<SfDataVideoEntryphone> GetVideoentryphoneMobile(Realm r)
        {
            return GetAllVideoentryphone(r).Where(sf => sf.Sftype == "SF_Mobile").OrderBy(sf => sf.IdAmbient).ThenBy(sf => sf.Idsf);
        }

        #endregion

        #region C2Sip

        public static IQueryable<SfDataVideoEntryphone> GetVideoentryphonePorters(this Realm r)
        {
            return GetAllVideoentryphone(r).Where(sf => sf.Sftype == "SF_Porter").OrderBy(sf => sf.IdAmbient).ThenBy(sf => sf.Idsf);
        }

        public static IQueryable<SfDataVideoEntryphone> GetAllVgsfsForCameraAggregator(Realm r)
        {
            // Tvcc cameras and plates are taken from every plant, but digital cameras only when
            // they belong to the current main plant.
            return GetAllVideoentryphone(r).Where(sf => sf.Sftype == "SF_Tvcc" || sf.Sftype == "SF_Plate" || (sf.Sftype == "SF_Digital_Camera" && sf.PlantUid == DataModel.DataManager.Instance.MainPlantUid)).OrderBy(sf => sf.IdAmbient).ThenBy(sf => sf.Idsf);
        }

        public static IQueryable<SfDataVideoEntryphone> GetVideoentryphoneCamera(this Realm r)
        {
            return GetAllVideoentryphone(r).Where(sf => sf.Sftype == "SF_Tvcc").OrderBy(sf => sf.IdAmbient).ThenBy(sf => sf.Idsf);
        }

        public static IQueryable<SfDataVideoEntryphone> GetVideoentryphonePlates(this Realm r)
        {
            return GetAllVideoentryphone(r).Where(sf => sf.Sftype == "SF_Plate").OrderBy(sf => sf.IdAmbient).ThenBy(sf => sf.Idsf);
        }

        public static IQueryable<SfDataVideoEntryphone> GetVideoentryphoneDigitalCamera(this Realm r)
        {
            return GetAllVideoentryphone(r).Where(sf => sf.Sftype == "SF_Digital_Camera" && sf.PlantUid == DataModel.DataManager.Instance.MainPlantUid).OrderBy(sf => sf.IdAmbient).ThenBy(sf => sf.Idsf);
        }

        #endregion

        #region C2Cloud

        public static IQueryable<SfDataVideoEntryphone> GetAllAnalogicVideoentryphoneByGateway(this Realm r, string gateway)
        {
            // Everything on the given gateway except digital cameras; this query does not filter
            // on plant.
            return GetAllVideoentryphone(r).Where(sf => sf.Sftype != "SF_Digital_Camera" && sf.UuidGateway == gateway);
        }

        public static IQueryable<SfDataVideoEntryphone> GetAllCameraVideoentryphoneByAmbient(Realm r, int idAmbient)
        {
            // A set IdAmbientUser overrides IdAmbient. For example, an entry with IdAmbientUser 5
            // and IdAmbient 2 is found when idAmbient is 5 and not when it is 2; an entry with no
            // IdAmbientUser and IdAmbient 2 is found when idAmbient is 2. Because && binds tighter
            // than ||, each ambient test pairs its own null check, and the type filter then
            // applies to both. No ordering is applied.
            return GetAllVideoentryphone(r).Where(sf => ((sf.IdAmbientUser != null && sf.IdAmbientUser == idAmbient
                || sf.IdAmbientUser == null && sf.IdAmbient == idAmbient) && (sf.Sftype == "SF_Plate" || sf.Sftype == "SF_Tvcc" ||  
                (sf.Sftype == "SF_Digital_Camera" && sf.PlantUid == DataModel.DataManager.Instance.MainPlantUid))));
        }

        public static IQueryable<SfDataVideoEntryphone> GetAllCameraVideoentryphone(this Realm r)
        {
            // && binds tighter than ||, so the main plant check applies only to digital cameras,
            // while every plate and Tvcc entry is kept. Sorted by Idsf alone, not by ambient as in
            // the queries above.
            return GetAllVideoentryphone(r).Where(
                sf => sf.Sftype == "SF_Digital_Camera" && sf.PlantUid == DataModel.DataManager.Instance.MainPlantUid || 
                sf.Sftype == "SF_Plate" || sf.Sftype == "SF_Tvcc").OrderBy(arg => arg.Idsf);
        }

        public static SfDataVideoEntryphone GetCameraVideoentryphoneByIdsf(Realm r, int idsf)
        {
            // Uses the same camera set as GetAllCameraVideoentryphone and returns null when no
            // camera has this Idsf, even if a non-camera entry does.
            return GetAllVideoentryphone(r).FirstOrDefault(sf => ((sf.Sftype == "SF_Digital_Camera" && sf.PlantUid == DataModel.DataManager.Instance.MainPlantUid || sf.Sftype == "SF_Plate" || sf.Sftype == "SF_Tvcc") && sf.Idsf == idsf));
        }

        #endregion

        #endregion

        #endregion

        #region VoiceMail

        public static IQueryable<VoiceMailRealm> GetVoiceMail(Realm r)
        {
            return r.All<VoiceMailRealm>();
        }

        #endregion

        #region VideoMessageList

        public static IQueryable<VideoMessageItemModel> GetAllVideoMessages(this Realm r)
        {
            // Only messages whose PlantUid equals the current main plant uid are returned.
            return r.All<VideoMessageItemModel>().Where(m => m.PlantUid == DataModel.DataManager.Instance.MainPlantUid);
        }

        #endregion
    }
}
