/*
 * Server identity and version details, all plain strings left null until set: manufacturer tag,
 * model, device UID and MAC, the protocol, SF model, DB model, software, firmware and hardware
 * versions, plus a hash and a dictionary hash.
 */
namespace Comm.IPConnector
{
    public class ServerInfoArgs : ArgItem
    {        
        public string ManufacturerTag { get; set; }
        public string Model { get; set; }
        public string DeviceUID { get; set; }
        public string Mac { get; set; }
        public string Protocolversion { get; set; }
        public string Sfmodelversion { get; set; }
        public string Dbmodelversion { get; set; }
        public string Softwareversion { get; set; }
        public string Firmwareversion { get; set; }
        public string Hardwareversion { get; set; }
        public string Hash { get; set; }
        public string DictionaryHash { get; set; }
    }
}
