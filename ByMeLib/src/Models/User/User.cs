/*
 * JSON models for users and for lists of users, converted with Newtonsoft.
 */
using Comm.Common;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace ByMeLib.Models.User
{
    public class User
    {
        /// <summary>
        /// Newtonsoft has only this constructor to work with, so it matches the parameters to the
        /// JSON fields by name.
        /// </summary>
        public User(string uuid, string userType, string displayName, IList<int> permission)
        {
            Uuid = uuid;
            UserType = userType;
            DisplayName = displayName;
            Permission = permission;
        }

        [JsonProperty("uuid")]
        public string Uuid { get; set; }

        [JsonProperty("userType")]
        public string UserType { get; set; }

        [JsonProperty("displayName")]
        public string DisplayName { get; set; }

        [JsonProperty("permission")]
        public IList<int> Permission { get; set; }

        public static User Parse(string json)
        {
            return JsonConvert.DeserializeObject<User>(json);
        }

        public string Serialize()
        {
            return JsonConvert.SerializeObject(this);
        }

    }

    public class UserList
    {
        public static IList<User> Parse(string json)
        {
            IList<User> list;
            try
            {
                // A null or empty string gives an empty list without calling the deserializer.
                list = !string.IsNullOrEmpty(json) ? JsonConvert.DeserializeObject<IList<User>>(json) : new List<User>();
            }
            catch (Exception ex)
            {
                // Malformed JSON is traced, and an empty list is returned instead of throwing.
                Utils.TraceException(ex);
                list = new List<User>();

            }
            return list;
        }

        public string Serialize() => JsonConvert.SerializeObject(this);
    }
}
