/*
 * Base for smart-device messages that turns any derived object into JSON text or UTF-8 bytes with
 * Newtonsoft.Json, and back again. The static readers take the target type either as a generic
 * argument or as a runtime Type.
 */
using System;
using System.Text;
using Newtonsoft.Json;

namespace Comm.SmartDevice
{
    public abstract class Communication
    {
        public string ToJson()
        {
            return JsonConvert.SerializeObject(this, new JsonSerializerSettings() { NullValueHandling = NullValueHandling.Ignore });
        }

        /// <summary>
        /// Unlike ToJson, this keeps nulls, so unset properties go out as JSON null instead of
        /// being dropped.
        /// </summary>
        public byte[] ToByteArray()
        {
            var json = JsonConvert.SerializeObject(this);
            return Encoding.UTF8.GetBytes(json);
        }

        public static T FromJson<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }

        public static object FromJson(Type type, string json)
        {
            return JsonConvert.DeserializeObject(json, type);
        }

        public static T FromByteArray<T>(byte[] bytes)
        {
            return JsonConvert.DeserializeObject<T>(Encoding.UTF8.GetString(bytes));
        }

        public static object FromByteArray(Type type, byte[] bytes)
        {
            return JsonConvert.DeserializeObject(Encoding.UTF8.GetString(bytes), type);
        }
    }
}
