using System;
using System.Threading.Tasks;
using Android.Content;
using Android.Telephony;
using Comm.SIP;
using Drataza.Android;
using MobileByMe.Tests.Start;
using Xunit;

namespace MobileByMe.Tests.Android
{
    /// <summary>Both tests drive the one engine, so they run one after the other.</summary>
    [Collection("Start")]
    public class PhoneCallTests
    {
        readonly StartedApp app;

        public PhoneCallTests(StartedApp app) { this.app = app; }

        sealed class Listener : IDratazaListener
        {
            public readonly TaskCompletionSource<CallArgs> Ended = new TaskCompletionSource<CallArgs>(TaskCreationOptions.RunContinuationsAsynchronously);
            public void OnCall(CallArgs args) { if (args.CallState == CallStatePCL.End) Ended.TrySetResult(args); }
            public void OnError(ErrorTypes type) { }
            public void OnRegistration(RegistrationStatePcl statePCL, string message) { }
        }

        /// <summary>
        /// A phone call going off-hook ends the intercom calls the video/SIP engine holds; back to
        /// idle, the next call is left alone.
        /// </summary>
        [Fact]
        public void OffHookPhoneCallTerminatesTheIntercomCalls()
        {
            var engine = DratazaEngine.Instance;
            if (!engine.IsInitialized) engine.Init(null, false);
            var phoneState = $"broadcast android.intent.action.PHONE_STATE {TelephonyManager.ExtraState}=";
            app.Run(phoneState + TelephonyManager.ExtraStateIdle);
            Assert.NotNull(engine.CallSip("sip:door@localhost"));
            Assert.Equal(1, engine.CallsNb());

            app.Run(phoneState + TelephonyManager.ExtraStateOffhook);
            Assert.Equal(0, engine.CallsNb());

            app.Run(phoneState + TelephonyManager.ExtraStateIdle);
            Assert.NotNull(engine.CallSip("sip:door@localhost"));
            Assert.Equal(1, engine.CallsNb());
            engine.TerminateAllCalls();
        }

        /// <summary>
        /// The engine's iterate loop hands each call state to its listeners: an outgoing call that
        /// is hung up reaches them as ended, with its id and callee.
        /// </summary>
        [Fact]
        public async Task EngineReportsAnEndedCallToItsListeners()
        {
            var engine = DratazaEngine.Instance;
            if (!engine.IsInitialized) engine.Init(null, false);
            var listener = new Listener();
            engine.AddDratazaListener(listener);

            var callId = engine.CallSip("sip:door@localhost");
            engine.TerminateAllCalls();
            var ended = await listener.Ended.Task.WaitAsync(TimeSpan.FromSeconds(5));

            Assert.Equal(callId, ended.LCall.CallId);
            Assert.Equal("door", ended.LCall.FromSipId);
            Assert.False(ended.LCall.IsDirectionIncoming);
            engine.RemoveDratazaListener(listener);
        }
    }
}
