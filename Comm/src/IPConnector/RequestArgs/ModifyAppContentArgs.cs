/*
 * Filled by RequestBuilder.ModifyAppContent with the app id, action, device category and device
 * data, unchanged.
 */
using Comm.IPConnector.ParamsItem;

namespace Comm.IPConnector.RequestArgs
{
    public class ModifyAppContentArgs {
        public int AppId { get; set; }
        public string Action { get; set; }
        public string DeviceCategory { get; set; }
        public DeviceData DeviceData { get; set; }
    }
}
