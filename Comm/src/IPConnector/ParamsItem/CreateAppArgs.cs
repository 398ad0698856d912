/*
 * Arguments for creating an app. DeviceData pairs a bridge id with a light id, both set together
 * by its only constructor; CreateAppArgs.DeviceData itself stays null until assigned.
 */
namespace Comm.IPConnector.ParamsItem
{
    public class CreateAppArgs : ArgItem
    {
        public string Name { get; set; }
        public string AppType { get; set; }
        public int IdAmbient { get; set; }
        public string DeviceCategory { get; set; }

        public DeviceData DeviceData { get; set; }
    }

    public class DeviceData
    {
        public string BridgeId { get; set; }
        public int LightId { get; set; }

        public DeviceData(string bridgeId, int lightId)
        {
            BridgeId = bridgeId;
            LightId = lightId;
        }
    }
}
