/*
 * Shared intent action names and extra keys that the video call service uses to fill caller data
 * and to broadcast close and relabel requests.
 */
namespace AndroidLibrary.Helpers
{
    public class VideoCallConstants
    {
        public const string CloseActivityAction = "drataza.close";
        public const string UpdateLabelAction = "UpdateCallLabel";
        public const string CallerIdsfKey= "drataza.caller_idsf";
        public const string CallerNameKey = "drataza.caller_name";
        public const string CallIdKey = "drataza.callid";
        public const string IsCallerPlateKey = "drataza.is_caller_plate";
        /// <summary>
        /// Sent in place of a real call id, and CloseCall then skips cancelling any per-call
        /// notification.
        /// </summary>
        public const string ForceAllClose = "FORCE_CLOSE";
    }
}
