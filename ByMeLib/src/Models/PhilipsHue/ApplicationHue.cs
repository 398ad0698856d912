/*
 * Models Philips Hue applications received as JSON and presents each one as a system function in
 * the light category. Newtonsoft builds ApplicationHue and ApplicationHueList through their
 * parameterized constructors, matching parameter names to JSON fields. Display names are localized
 * by looking up the name id together with the gateway of the first stored Hue light, and fall back
 * to the raw name.
 */
using ByMeLib.DataModel;
using ByMeLib.Database;
using ByMeLib.ExtensionsAndUtils;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ByMeLib.Models.PhilipsHue
{
    public class ApplicationHue : ISystemFunction
    {
        #region JsonProperties
        [JsonProperty("applicationId")]
        public string ApplicationId { get; set; }

        [JsonProperty("applicationName")]
        public string ApplicationName { get; set; }

        [JsonProperty("applicationNameId")]
        public string ApplicationNameId { get; set; }

        [JsonProperty("applicationType")]
        public string ApplicationType { get; set; }

        [JsonProperty("environmentId")]
        public string EnvironmentId { get; set; }
        #endregion

        #region Ctor
        public ApplicationHue(
            string applicationId,
            string applicationName,
            string applicationNameId,
            string applicationType,
            string environmentId
            )
        {
            ApplicationId = applicationId;
            ApplicationName = applicationName;
            ApplicationNameId = applicationNameId;
            ApplicationType = applicationType;
            EnvironmentId = environmentId;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Without a name id there is nothing to localize, so the raw name is returned without
        /// opening a realm.
        /// </summary>
        public string GetLocalizedName()
        {
            if(string.IsNullOrEmpty(ApplicationNameId))
            {
                return ApplicationName;
            }
            // The realm is opened only to read the gateway uid of the first Hue light. That uid is
            // the context for the lookup, and it stays null when no Hue light is stored.
            var realm = ByMeRealmProvider.GetRealm();
            var lightsHue = Queries.GetLightsHue(realm);
            var gatewayUid = lightsHue?.FirstOrDefault()?.GatewayUid;
            realm.TryDispose();
            // A null lookup result falls back to ApplicationName.
            return LangDictionaryManager.Instance.GetLocalizedString(ApplicationNameId, gatewayUid) ?? ApplicationName;
        }

        /// <summary>
        /// Returns 0 when the Uids match and -1 otherwise, whichever argument order is used.
        /// </summary>
        public int CompareTo(ISystemFunction other)
        {
            return other.Uid != Uid ? -1 : 0;
        }
        #endregion

        #region ISystemFunction


        /// <summary>
        /// Uid and Id both resolve to ApplicationId, so identity comes entirely from the JSON
        /// applicationId.
        /// </summary>
        public string Uid => Id;
    
        public bool PopForwardLevel => true;
    
        public string Id => ApplicationId;
    
        public Constants.ItemsCategory Category => Constants.ItemsCategory.Light_DimmerRGB_State;
    
        public string SubCategory => null;
    
        public string GatewayUid => null;
    
        /// <summary>
        /// Commands and States build a new empty list on each read, so items added to the returned
        /// list are not kept.
        /// </summary>
        public IList<ActionCommand> Commands => new List<ActionCommand>();
    
        public IList<StateSFData> States => new List<StateSFData>();
        #endregion
    }

    public class ApplicationHueList
    {
        #region JsonProperties
        [JsonProperty("applications")]
        public List<ApplicationHue> Applications { get; }
        #endregion

        #region Ctor
        public ApplicationHueList(List<ApplicationHue> applications)
        {
            Applications = applications;
        }
        #endregion

        #region Public Methods
        public static ApplicationHueList Parse(string json)
        {
            return JsonConvert.DeserializeObject<ApplicationHueList>(json);
        }
        #endregion
    }
}
