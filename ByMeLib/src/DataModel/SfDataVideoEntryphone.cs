/*
 * Models a video entryphone system function (plate, camera, porter or intercom) stored in Realm,
 * with its states, commands and gateway link. Identity members come from Idsf and the gateway
 * uuid, and Category is worked out from Sftype. IsPlateFavourite opens its own Realm instance to
 * look up the matching favourite record and disposes of it afterwards. The copy constructor
 * duplicates the scalar fields and maps the States list into the new object.
 */
using ByMeLib.Database;
using ByMeLib.ExtensionsAndUtils;
using Comm.Common;
using ExpressMapper.Extensions;
using Newtonsoft.Json;
using Realms;
using System;
using System.Collections.Generic;
using System.Linq;
using static ByMeLib.Constants;

namespace ByMeLib.DataModel
{
    public class SfDataVideoEntryphone : RealmObject, ISystemFunctionData, IPlantObject, ILocalizeable
    {        
        [PrimaryKey]
        public int Idsf { get; set; }
        public string Sftype { get; set; }
        public string Sstype { get; set; }
        public string Name { get; set; }
        public string DictKey { get; set; }
        public int? IdAmbient { get; set; }
        public int? IdAmbientUser { get; set; }
        public string UuidGateway { get; set; }
        public IList<StateSFData> States { get; }
        public IList<ActionCommand> Commands { get; }
        public string Address { get; set; }
        public string PlantUid { get; set; }
        public StateSFData SipData
        {
            get
            {
                // Compares Sfetype case-insensitively by lowering both sides, so "sfe_sip_address"
                // also matches; returns null if no such state exists.
                return States.FirstOrDefault(s => s.Sfetype?.ToLower() == "SFE_Sip_Address".ToLower());
            }
        }
        public bool IsLocal { get; set; } 
        
        //Plate camera preferte
        public bool IsPlateFavourite()
        {
            var ret = false;
            Realm realm = ByMeRealmProvider.GetRealm();
            try
            {  
                // Matches only top-level favourites (ParentUniqueId null) of the main plant with
                // this Uid and category; if there is no match, or an exception is traced, the
                // result stays false.
                ret = realm.GetAllFavouriteModel().
                    FirstOrDefault(fav => fav.PlantUid== DataManager.Instance.MainPlantUid && fav.ParentUniqueId == null && fav.UniqueId == Uid && fav.ItemsCategoryInt == (int)Category)?.IsPlateCamera??false;
            }catch (Exception ex)
            {
                ex.TraceException();
            }
            finally
            {
                // Runs even after an exception, so the Realm obtained above is always released.
                realm.TryDispose();
            }
            return ret ;
        }

        //ISystemFunction Implementation
        public string Uid => Id ;
        public string GatewayUid => UuidGateway;
        /// <summary>
        /// When IsValid is false, "-1" is returned rather than reading Idsf from the object.
        /// </summary>
        public string Id => IsValid ? Idsf.ToString() : "-1";
        public string SubCategory => Sstype;      

        public int CompareTo(ISystemFunction other)
        {
            // Gives 0 when the Uids are equal and -1 otherwise.
            return Uid != other.Uid? -1 : (Uid == other.Uid)? 0: 1;
        }
        //END ISystemFunction Implementation

        [Ignored]
        public bool PopForwardLevel { get => false; }        

        public SfDataVideoEntryphone() { }

        //Contructor Utility 
        public SfDataVideoEntryphone(SfDataVideoEntryphone sfd)
        {
            this.Idsf     = sfd.Idsf;
            this.Sftype   = sfd.Sftype;
            this.Sstype   = sfd.Sstype;
            this.Name     = sfd.Name;     
            this.IdAmbient= sfd.IdAmbient;          
            this.UuidGateway = sfd.UuidGateway;
            this.IdAmbientUser = sfd.IdAmbientUser;
            this.DictKey  = sfd.DictKey;
            this.PlantUid = sfd.PlantUid;
            this.IsLocal  = sfd.IsLocal;
            this.Address  = sfd.Address;          

            // States is get-only, so the copy's list is produced by ExpressMapper from the source
            // list.
            States = sfd.States.Map<IList<StateSFData>,
                                IList<StateSFData>>();            
        }

        public Constants.ItemsCategory Category
        {
            get
            {
                // Any Sftype without a case, including null, falls to VideoentryphoneIntercom; for
                // example, SF_Tvcc and SF_Digital_Camera both give Camera.
                switch (Sftype)
                {
                    case Constants.VideoEntryphoneType.SF_Plate:
                        return Constants.ItemsCategory.Plate;
                    case Constants.VideoEntryphoneType.SF_Digital_Camera:
                    case Constants.VideoEntryphoneType.SF_Tvcc:
                        return Constants.ItemsCategory.Camera;
                    case Constants.VideoEntryphoneType.SF_Porter:
                        return Constants.ItemsCategory.Porter;
                    default:
                        return Constants.ItemsCategory.VideoentryphoneIntercom;
                }
            }
        }
    }
}
