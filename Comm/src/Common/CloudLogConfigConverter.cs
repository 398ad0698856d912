/*
 * Serializes CloudLogConfig through Newtonsoft.Json as a three-property object whose keys mix
 * lowercase, camelCase and PascalCase.
 */
using Newtonsoft.Json;
using System;
using Comm.Model;
using Comm.Log;

namespace Comm.Common
{
    public class CloudLogConfigConverter : JsonConverter
    {
        /// <summary>
        /// Matches only the exact CloudLogConfig type, so types derived from it are not handled by
        /// this converter.
        /// </summary>
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(CloudLogConfig);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {            
            LogBroker.Instance.TraceError("READ NOT IMPLEMENTED!!!");
            return null;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {

            var cloudLogConfig = value as CloudLogConfig;
            // Any other value, including null, writes nothing at all.
            if (cloudLogConfig != null)
            {
                writer.WriteStartObject();
                
                writer.WritePropertyName("Version".ToLower());
                writer.WriteValue(cloudLogConfig.Version);

                string convertedProp = "EnableCloudLog";
                // Lowercases only the first letter, turning EnableCloudLog into enableCloudLog.
                convertedProp = new string(char.ToLower(convertedProp[0]), 1) + convertedProp.Substring(1);
                writer.WritePropertyName(convertedProp);
                writer.WriteValue(cloudLogConfig.EnableCloudLog);

                // Written unchanged, so this key stays PascalCase, unlike the two keys above.
                writer.WritePropertyName("CloudSystemLevel");
                writer.WriteValue(cloudLogConfig.CloudSystemLevel);
                

                writer.WriteEndObject();

            }
        }
    }

}
