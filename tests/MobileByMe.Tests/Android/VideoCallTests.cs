using AndroidLibrary.Services;
using ByMeLib.ExtensionsAndUtils;
using Comm.SIP;
using Xunit;

namespace MobileByMe.Tests.Android
{
    public class VideoCallTests
    {
        /// <summary>
        /// An incoming intercom call that ends reaches the call service, which closes the call and
        /// leaves the app no longer in a call.
        /// </summary>
        [Fact]
        public void AnEndedIncomingCallIsClosedByTheCallService()
        {
            ByMeLibUtils.IsInCall = true;
            var call = new CallPCL { CallId = "call-1", UsernameCaller = "55100", IsDirectionIncoming = true };

            new VideoCallService().OnCall(new CallArgs(call, (int)CallStatePCL.End, "Call terminated", false));

            Assert.False(ByMeLibUtils.IsInCall);
        }
    }
}
