/*
 * Possible results of setting an NTP server, nested inside a static holder class.
 */
namespace ByMeLib.DataModel
{
    public static class NtpServer
    {
        public enum NtpServerSetResponse
        {
            Default,
            Fail,
            Success,
            AlreadySet
        }
    }
}
