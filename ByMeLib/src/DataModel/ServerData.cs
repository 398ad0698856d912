/*
 * Persists one home server login as a Realm object: its key, plant name and id, user type,
 * encrypted password, token, a list of strings and a linked ServerInfoDataModel. Password is
 * exposed in clear form but kept only in PasswordEncrypted through RijndaelEncryption, so each
 * read decrypts and each non-empty write encrypts. The nested RealmHelper pushes these values into
 * the store and adds the linked info object first, while DeleteCascadeInWriteTransaction removes
 * both again. Several IPlantObject members are fixed values or are derived from ServerUuid.
 */
using System;
using System.Collections.Generic;
using ByMeLib.ExtensionsAndUtils;
using Comm.Log;
using ExpressMapper.Extensions;
using Realms;

// ReSharper disable ConditionIsAlwaysTrueOrFalse
// ReSharper disable once CheckNamespace

namespace ByMeLib.DataModel
{
    [Realms.Preserve(AllMembers = true)]
    [Woven(typeof(ServerData.RealmHelper))]
    public class ServerData : RealmObject, IPlantObject
    {
        /// <summary>
        /// Backing list for Sfcategory, created lazily on first read, so it can still be null when
        /// CopyToRealm checks it.
        /// </summary>
        private IList<string> _sfcategory;

        [PrimaryKey]
        public string ServerUuid { get; set; }

        public ServerInfoDataModel Serverinfo { get; set; }

        public string PlantName { get; set; }

        public string PlantUid { get; set; }

        /// <summary>
        /// Uid, Id and GatewayUid all resolve to ServerUuid, so comparisons by Uid compare server
        /// keys.
        /// </summary>
        public string Uid => Id;

        public bool PopForwardLevel => false;

        public string Usertype { get; set; }

        public string Password
        {
            // An empty stored value reads as "" without calling Decrypt.
            get => String.IsNullOrEmpty(PasswordEncrypted) ? "" : RijndaelEncryption.Instance.Decrypt(PasswordEncrypted);
            set
            {
                // Null or empty input is logged and dropped, so the previous encrypted value stays
                // and a password cannot be cleared through this setter.
                if (String.IsNullOrEmpty(value))
                {
                    LogBroker.Instance.TraceDebug($"ERROR: incoming password is null or empty");
                    return;
                }

                PasswordEncrypted = RijndaelEncryption.Instance.Encrypt(value);
            }
        }

        /// <summary>
        /// Starts as "" so a fresh instance reads Password as "".
        /// </summary>
        public string PasswordEncrypted { get; set; } = "";

        public string Token { get; set; }

        public Constants.ItemsCategory Category => Constants.ItemsCategory.HomeLogin;

        public string GatewayUid => ServerUuid;

        public string Id => ServerUuid;

        public string SubCategory => null;

        public IList<string> Sfcategory => _sfcategory ?? (_sfcategory = new List<string>());

        public int CompareTo(ISystemFunction that)
        {
            // Gives -1 for differing Uids and 0 for equal ones and never a positive value, so it
            // tells sameness rather than order.
            if (Uid != that.Uid) return -1;
            return 0;
        }

        public ServerData()
        {

        }

        public ServerData(ServerData serverData)
        {
            // With a null source every field becomes null, and Password then takes the setter's
            // empty branch, leaving PasswordEncrypted at "".
            ServerUuid = serverData?.ServerUuid;
            // Goes through an ExpressMapper Map call instead of taking the source's reference
            // directly.
            Serverinfo = serverData?.Serverinfo.Map<ServerInfoDataModel, ServerInfoDataModel>();
            PlantName = serverData?.PlantName;
            PlantUid = serverData?.PlantUid;
            Usertype = serverData?.Usertype;
            // Decrypts the source password and encrypts it again instead of copying
            // PasswordEncrypted.
            Password = serverData?.Password;
            Token = serverData?.Token;
            // Takes the list object the source's getter returns, so both instances hold that same
            // list.
            _sfcategory = serverData?.Sfcategory;
        }

        public void DeleteCascadeInWriteTransaction(Realm realm)
        {
            // Realm.Remove needs an open write transaction; the linked info is removed before this
            // object, and unmanaged objects are skipped.
            if (Serverinfo != null && Serverinfo.IsManaged) realm.Remove(Serverinfo);
            if (IsManaged) realm.Remove(this);
        }

        class RealmHelper : Realms.Weaving.IRealmObjectHelper
        {
            [Preserve]
            public void CopyToRealm(RealmObjectBase instance, bool update, bool skipDefaults)
            {
                var that = (ServerData)instance;

                // The linked object is added, or updated when update is true, before the link is
                // written, so the link points at a stored object.
                if (that.Serverinfo != null)
                {
                    that.Realm.Add(that.Serverinfo, update);
                }

                // Self-assignment sends the value through the setter into the managed object.
                that.Serverinfo = that.Serverinfo;

                // When skipDefaults is true, null fields are skipped so stored defaults stay.
                if (!skipDefaults || that.PlantName != null) 
                {
                    that.PlantName = that.PlantName;
                }
                if (!skipDefaults || that.PlantUid != null)
                {
                    that.PlantUid = that.PlantUid;
                }
                if (!skipDefaults || that.Usertype != null) 
                {
                    that.Usertype = that.Usertype;
                }
                if (!skipDefaults || that.PasswordEncrypted != null)             
                {
                    that.PasswordEncrypted = that.PasswordEncrypted;
                }
                if (!skipDefaults || that.Token != null) 
                {
                    that.Token = that.Token;
                }

                if (!skipDefaults || that._sfcategory != null)
                {
                    // The old list is detached and the getter then builds a new one, so ["a","b"]
                    // is copied over by index in the same order.
                    var oldlist = that._sfcategory;
                    that._sfcategory = null;
                    if (!skipDefaults)
                    {
                        that.Sfcategory.Clear();
                    }
                    if (oldlist != null)
                    {
                        for (var i = 0; i < oldlist.Count; ++i)
                        {
                            that.Sfcategory.Add(oldlist[i]);
                        }
                    }
                }
            }

            [Preserve]
            public bool TryGetPrimaryKeyValue(RealmObject instance, out object value)
            {
                var that = (ServerData)instance;
                // Reports success even if ServerUuid is null.
                value = that.ServerUuid;
                return true;
            }

            public RealmObjectBase CreateInstance()
            {
                return new ServerData();
            }
        }
    }
}
