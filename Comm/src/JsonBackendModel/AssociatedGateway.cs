/*
 * Plain backend data shapes for gateways, user info and push settings, all derived from the empty
 * BackendRequest so they share one base type. They carry no JsonProperty attributes, so their wire
 * names depend on the property names and on the serializer settings in use.
 */
using System.Collections.Generic;

namespace Comm.JsonBackendModel
{
    public class BackendRequest
    {
        public BackendRequest()
        {
        }
    }


    public class AssociatedGateway : BackendRequest
    {
        public string Duid { get; set; }

        public string Displayname { get; set; }

        public string Model { get; set; }

        public string Password { get; set; }

        public string Plantname { get; set; }

        public string Plantuid { get; set; }

        /// <summary>
        /// Non-nullable bools default to false when not set, so a missing value reads as not admin
        /// and offline.
        /// </summary>
        public bool Admin { get; set; }
        public bool Online { get; set; }
        public string HardwareVersion { get; set; }
        public string SoftwareVersion { get; set; }
    }

    /// <summary>
    /// The property names match the OpenID Connect standard claims sub, name, preferred_username,
    /// given_name, family_name and email.
    /// </summary>
    public class UserInfo : BackendRequest
    {
        public string Sub { get; set; }
        public string Name { get; set; }
        public string Preferred_username { get; set; }
        public string Given_name { get; set; }
        public string Family_name { get; set; }
        public string Email { get; set; }
    }

    public class PushToken : BackendRequest
    {
        public string Auid { get; set; }
        public string Os { get; set; }
        public string Appname { get; set; }
        public string Apppack { get; set; }
        public string Appversion { get; set; }
        public string Langcode { get; set; }
        public string Pushtoken { get; set; }
        public bool NewPush { get; set; }
        public string Timezone { get; set; }
    }


    /// <summary>
    /// SetPushPreferences and GetPushPreferences have the same shape: a user, a plant and a list of
    /// DevicePushConfig entries, where the list starts null.
    /// </summary>
    public class SetPushPreferences : BackendRequest
    {
        public string UserId { get; set; }
        public string PlantId { get; set; }
        public List < DevicePushConfig > DevicePushconf { get; set; }
    }

    public class DevicePushConfig : BackendRequest
    {
        public string GwModel { get; set; }
        public string[] CategoryList { get; set; }
    }

    public class GetPushPreferences : BackendRequest
    {
        public string UserId { get; set; }
        public string PlantId { get; set; }
        public List<DevicePushConfig> DevicePushconf { get; set; }
    }


    
}
