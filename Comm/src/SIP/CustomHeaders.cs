/*
 * Custom SIP header names; DeviceName and MobileIMEI equal the Constants header strings.
 */
namespace Comm.SIP
{
    public struct CustomHeaders
    {
        public const string Panda = "Panda";
        public const string Koala = "Koala";
        public const string DeviceName = "MyName";
        public const string MobileIMEI = "Mobile-IMEI";
    }
}
