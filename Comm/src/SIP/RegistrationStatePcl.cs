/*
 * A SIP registration snapshot: its state value, domain, proxy, user and password, and the device's
 * IMEI and name.
 */
namespace Comm.SIP
{
    public class RegistrationStatePcl
    {
        public RegistrationStateValues State { get; set; }

        public string Domain { get; set; }

        public string Proxy { get; set; }

        public string User { get; set; }

        public string Password { get; set; }

        public string DeviceImei { get; set; }

        public string DeviceName { get; set; }
    } 
}
