using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using ByMeLib.Connections;
using ByMeLib.Database;
using ByMeLib.DataModel;
using ByMeLib.Models;
using ByMeLib.Resx;
using Comm.SIP;
using Drataza.Android;
using GatewayStandIn;
using MobileByMe.Tests.Comm;
using MobileByMe.Tests.Start;
using Xamarin.Essentials;
using Xunit;

namespace MobileByMe.Tests.Android
{
    /// <summary>
    /// Video calls in the started app, with the entry-phone's video gateway in the plant (the stand-in
    /// of stubs/Gateway/videogateway, in this process): its attach gives the SIP account the engine
    /// registers with, and the host's call/answer/hangup play the far side.
    /// </summary>
    [Collection("Start")]
    public class VideoCallTests : IDisposable
    {
        const string Duid = "vgip-lago-01";
        readonly StartedApp app;
        readonly ConnectedGateway connected;
        readonly Listener listener = new Listener();

        sealed class Listener : IDratazaListener
        {
            public readonly TaskCompletionSource<bool> Registered = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            public readonly List<CallArgs> Calls = new List<CallArgs>();
            public void OnCall(CallArgs args) { lock (Calls) Calls.Add(args); }
            public void OnError(ErrorTypes type) { }
            public void OnRegistration(RegistrationStatePcl state, string message) { if (state.State == RegistrationStateValues.Ok) Registered.TrySetResult(true); }
        }

        public VideoCallTests(StartedApp app)
        {
            this.app = app;
            app.Settle();
            WatchDogGateway.Instance.StopWatchDog();
            var file = Path.Combine(ConnectedGateway.Repository(), "stubs", "Gateway", "videogateway", "plant.json");
            Environment.SetEnvironmentVariable("DRATAZA_REGISTRAR", file);
            connected = new ConnectedGateway(file, Duid);
            DratazaEngine.Instance.AddDratazaListener(listener);
            connected.Connect("VGIP");
            Assert.True(listener.Registered.Task.Wait(TimeSpan.FromSeconds(20)), "the attach's SIP account registers");
        }

        public void Dispose()
        {
            DratazaEngine.Instance.RemoveDratazaListener(listener);
            DratazaEngine.Instance.TerminateAllCalls();
            // The call screen goes, as the user would leave it, so the next tests see the app's page.
            new global::Android.OS.Handler(global::Android.OS.Looper.MainLooper).Post(() => global::AndroidLibrary.Activities.IngoingVideoCallActivity.InstanceToKill?.Finish());
            app.Settle();
            DratazaEngine.Instance.Unregister();
            connected.Dispose();
            Environment.SetEnvironmentVariable("DRATAZA_REGISTRAR", null);
        }

        static async Task<bool> Within(Func<bool> condition, int millis = 10000)
        {
            for (var waited = 0; !condition() && waited < millis; waited += 50)
                await Task.Delay(50);
            return condition();
        }

        bool Reached(CallStatePCL state) { lock (listener.Calls) return listener.Calls.Any(c => c.CallState == state); }

        /// <summary>Taps a call-screen button by its title's label, as printed on the screen shown.</summary>
        void Tap(string shown, string title) =>
            app.Run("tap " + System.Text.RegularExpressions.Regex.Match(shown, $@"\[(\d+)\] Label Text: ""{title}""").Groups[1].Value);

        static CallHistoryItemModel History(string callId)
        {
            using var realm = ByMeRealmProvider.GetRealm();
            return realm.GetCallHistory().ToList().FirstOrDefault(c => c.Id == callId);
        }

        /// <summary>Runs the action on the main thread, where the app's pages run, and waits for it and what it posted.</summary>
        void OnMain(Action action)
        {
            Landscape.SceneryWizardModelTests.OnMain(action);
            app.Settle();
        }

        /// <summary>Gestisci, the cameras' list (the untitled tile listing the plate), the plate: the cameras' view.</summary>
        global::Widgets.CommonLandscapeView.VideoCall.OutgoingCall.OutgoingCall OpenTheCamerasView()
        {
            app.Run("tap Gestisci");
            var grid = app.ShownWith("ScrollingGrid");
            foreach (Match tile in Regex.Matches(grid.Substring(grid.IndexOf("ScrollingGrid", StringComparison.Ordinal)), @"\[(\d+)\] IconWidgetView\n"))
            {
                if (app.Run("tap " + tile.Groups[1].Value).Contains("Title: \"Entrance plate\""))
                    break;
                app.Run("back");
            }
            app.Run("tap Entrance plate");
            Assert.NotNull(app.ShownWith("[MainView > OutgoingCall]", "CameraBottomPortraitPanel"));
            global::Widgets.CommonLandscapeView.VideoCall.OutgoingCall.OutgoingCall page = null;
            OnMain(() => page = (global::Widgets.CommonLandscapeView.VideoCall.OutgoingCall.OutgoingCall)Xamarin.Forms.Application.Current.MainPage.Navigation.NavigationStack.Last());
            return page;
        }

        /// <summary>
        /// A call from the plate that the far side hangs up before it is answered shows the call
        /// screen, and is then kept as a missed call, which the messages list shows as such.
        /// </summary>
        [Fact]
        public async Task AnUnansweredCallIsShownAndThenListedAsMissed()
        {
            var shown = app.Run("call 60010");
            Assert.True(await Within(() => Reached(CallStatePCL.IncomingEarlyMedia)));
            var callId = DratazaEngine.Instance.GetLastCallArgs().LCall.CallId;
            Assert.Contains("=== activity shown: IngoingVideoCall", shown + app.Run("hangup"));

            Assert.True(await Within(() => History(callId) != null));
            Assert.Equal((int)CallStatusPCL.Missed, History(callId).CallStatus);
            var listed = new global::ByMeLib.MeessagesAndMissedCalls.Switchboard().GetMessages().Single(m => m.Id == callId);
            Assert.Equal(global::ByMeLib.Constants.MessagesType.MissedCall, listed.MessageType);
            Assert.Equal("Entrance plate", listed.FromName);
        }

        /// <summary>
        /// A call from the entry-phone's plate shows the call screen; answering connects it, hanging
        /// up ends it, and it is kept in the call history as an answered incoming call.
        /// </summary>
        [Fact]
        public async Task AnIncomingCallIsShownAnsweredHungUpAndKeptInTheHistory()
        {
            var shown = app.Run("call 60010");
            Assert.True(await Within(() => Reached(CallStatePCL.IncomingEarlyMedia)));
            var callId = DratazaEngine.Instance.GetLastCallArgs().LCall.CallId;
            Assert.Contains("=== activity shown: IngoingVideoCall", shown);
            Tap(shown, AppResources.AcceptCallCommandTitle);

            Assert.True(await Within(() => DratazaEngine.Instance.IsCallRunning(callId)));
            Tap(shown, AppResources.CloseCallCommandTitle);

            Assert.True(await Within(() => History(callId) != null));
            var kept = History(callId);
            Assert.True(kept.Incoming);
            Assert.Equal((int)CallStatusPCL.Success, kept.CallStatus);
            Assert.True(kept.Answered);
        }

        /// <summary>
        /// The call screen has a task of its own: three calls in a row (answered and hung up,
        /// declined, missed) each end with the home back in front.
        /// </summary>
        [Fact]
        public async Task EachCallInARowEndsWithTheHomeInFront()
        {
            foreach (var ending in new[] { AppResources.AcceptCallCommandTitle, AppResources.CloseCallCommandTitle, "missed" })
            {
                app.Run("call 60010");
                var shown = app.ShownWith("=== activity shown: IngoingVideoCall");
                Assert.NotNull(shown);
                if (ending == "missed")
                    app.Run("hangup");
                else
                    Tap(shown, ending);
                if (ending == AppResources.AcceptCallCommandTitle)
                {
                    Assert.True(await Within(() => DratazaEngine.Instance.IsInCall()));
                    Tap(shown, AppResources.CloseCallCommandTitle);
                }
                Assert.NotNull(app.ShownWith("=== page shown: NavigationPage [MainView] MainView ==="));
            }
        }

        /// <summary>
        /// While the phone is in a call (PHONE_STATE OFFHOOK), answering the plate shows the phone
        /// call popup and leaves the call ringing; once the phone is idle, answering connects it.
        /// </summary>
        [Fact]
        public async Task AnsweringDuringAPhoneCallShowsThePopupUntilThePhoneIsIdle()
        {
            var phoneState = "broadcast android.intent.action.PHONE_STATE state=";
            app.Run(phoneState + "OFFHOOK");
            try
            {
                app.Run("call 60010");
                var shown = app.ShownWith("=== activity shown: IngoingVideoCall");
                var callId = DratazaEngine.Instance.GetLastCallArgs().LCall.CallId;
                Tap(shown, AppResources.AcceptCallCommandTitle);
                Assert.NotNull(app.ShownWith(AppResources.PhoneCallPopupTitle));
                Assert.False(DratazaEngine.Instance.IsCallRunning(callId));

                app.Run(phoneState + "IDLE");
                Tap(shown, AppResources.AcceptCallCommandTitle);
                Assert.True(await Within(() => DratazaEngine.Instance.IsCallRunning(callId)));
            }
            finally
            {
                app.Run(phoneState + "IDLE");
            }
        }

        /// <summary>
        /// The intercom's page shows a call's ringing again once a call the far side released (as
        /// when it hands a call on) and the call after it have ended.
        /// </summary>
        [Fact]
        public async Task TheIntercomsPageShowsARingingAfterACallTheFarSideReleased()
        {
            var behaviour = new global::Widgets.Common.CommonBehaviour.SFVideoentryphoneBehaviour();
            Landscape.SceneryWizardModelTests.OnMain(() => behaviour.DoAction(new global::Widgets.Common.EventArgsItemClicked(
                new global::Widgets.IconWidget.ViewModels.IconWidgetViewModel(ByMeRealmProvider.GetRealm().GetVideoentryphoneIntercoms().First()))));
            try
            {
                Assert.NotNull(app.ShownWith("[MainView > OutgoingCall]"));
                Landscape.SceneryWizardModelTests.OnMain(() => behaviour.OnCall(new CallArgs(new CallPCL { CallId = "released" }, (int)CallStatePCL.ReleasedByRemote, string.Empty, false)));
                app.Run("call 60010");
                Assert.True(await Within(() => Reached(CallStatePCL.IncomingEarlyMedia)));
                app.Run("hangup");
                Assert.True(await Within(() => Reached(CallStatePCL.End)));

                lock (listener.Calls) listener.Calls.Clear();
                app.Run("call 60010");
                Assert.True(await Within(() => Reached(CallStatePCL.IncomingEarlyMedia)));
                Assert.True(await Within(() => global::Widgets.Common.CommonBehaviour.SFVideoentryphoneBehaviour.IsActive));
                app.Run("hangup");
            }
            finally
            {
                app.BackToTheHome();
            }
        }

        /// <summary>
        /// During a call from the plate, the door opener sends the plate's door lock its message
        /// body at the lock's SIP address.
        /// </summary>
        [Fact]
        public async Task TheDoorOpenerSendsTheLockItsMessage()
        {
            var sent = new List<string>();
            Action<Drataza.ChatMessage> record = m => { lock (sent) sent.Add($"{m.ToAddress} {m.Text}"); };
            Drataza.SipNetwork.MessageSent += record;
            try
            {
                var shown = app.Run("call 60010");
                Assert.True(await Within(() => Reached(CallStatePCL.IncomingEarlyMedia)));
                Tap(shown, AppResources.AcceptCallCommandTitle);
                Tap(shown, AppResources.DoorOpenerCommandTitle);

                Assert.True(await Within(() => { lock (sent) return sent.Contains("sip:60020@lago.local OPEN_DOOR"); }));
            }
            finally
            {
                Drataza.SipNetwork.MessageSent -= record;
            }
        }
    

        /// <summary>
        /// Personalizza's entry-phone options row lists the options pages; the device registration
        /// page (LoginSip) offers no confirm while the name is empty, and the name confirmed reaches
        /// the gateway's SIP associations.
        /// </summary>
        [Fact]
        public void TheEntryPhoneOptionsRegisterThisDeviceOnTheGateway()
        {
            // The page sends through the gateway's SIP configuration, once the gateway is connected with it stored.
            Assert.True(Within(() => { using var realm = ByMeRealmProvider.GetRealm(); return Queries.GetSipConfig(realm).Any() && ConnectionSetupService.Instance.ConnectedGateways.Any(g => g.Duid == Duid); }).Result);
            try
            {
                app.Run("tap Personalizza");
                app.Run("tap " + AppResources.VideoEntryPhoneAgregatorTitle);
                var list = app.SettingShown(AppResources.VideoEntryPhoneAgregatorTitle, AppResources.SipRegister);
                var button = Regex.Match(list, $@"Text: ""{AppResources.SipRegister}""[\s\S]*?\[(\d+)\] CircularButton$", RegexOptions.Multiline).Groups[1].Value;
                app.Run("tap " + button);
                var page = app.ShownWith("[MainView > LoginSip]");
                Assert.NotNull(page);
                var confirm = new Regex(@"\[(\d+)\] SvgButton$", RegexOptions.Multiline);
                Assert.DoesNotMatch(confirm, page);

                page = app.Run("type " + Regex.Match(page, @"\[(\d+)\] CustomEntry").Groups[1].Value + " Anna phone");
                app.Run("tap " + confirm.Match(page).Groups[1].Value);
                Assert.True(Within(() => ((string)connected.Server.State(505).First(e => (string)e["sfetype"] == "SFE_State_SipAssociations")["value"]).Contains("\"name\":\"Anna phone\"")).Result);
                Assert.NotNull(app.ShownWith(AppResources.RegisteredDevice));
                app.Run("tap SS_home_close");
            }
            finally
            {
                app.BackToTheHome();
            }
        }

        /// <summary>
        /// The answering machine's delay confirmed on its page goes to the gateway's SIP id; the video
        /// gateway keeps it and tells the app, so the page reopened shows it.
        /// </summary>
        [Fact]
        public void TheAnsweringMachinesDelayIsKeptByTheVideoGateway()
        {
            Assert.True(Within(() => ConnectionSetupService.Instance.ConnectedGateways.Any(g => g.Duid == Duid)).Result);
            try
            {
                app.Run("tap Personalizza");
                app.Run("tap " + AppResources.VideoEntryPhoneAgregatorTitle);
                var list = app.SettingShown(AppResources.VideoEntryPhoneAgregatorTitle, "Activation delay title");
                var row = Regex.Match(list, @"Text: ""Activation delay title""[\s\S]*?\[(\d+)\] CircularButton$", RegexOptions.Multiline).Groups[1].Value;
                var page = app.Run("tap " + row);
                page = app.Run("tap " + Regex.Match(page, @"Text: ""20""[\s\S]*?\[(\d+)\] CircularButton").Groups[1].Value);
                app.Run("tap " + Regex.Match(page, @"\[(\d+)\] SvgButton$", RegexOptions.Multiline).Groups[1].Value);
                Assert.True(Within(() => { using var realm = ByMeRealmProvider.GetRealm(); return realm.GetAwmSettings().First().States.Any(s => s.Sfetype == "SFE_AnswerAfterSeconds" && s.Value == "30"); }).Result);
                Assert.Contains("Label Text: \"30\"", app.Run("tap " + row));
            }
            finally
            {
                app.BackToTheHome();
            }
        }

        /// <summary>
        /// From the home, Gestisci's entry-phone tile (by its title) lists the intercom, whose tile
        /// opens its call page (OutgoingCall, with its LibVLC); the call key calls the intercom, the
        /// far side answers, and the page's close key hangs up.
        /// </summary>
        [Fact]
        public async Task TheIntercomIsCalledFromItsPageAndHungUp()
        {
            app.Run("tap Gestisci");
            Assert.NotNull(app.ShownWith("Title: \"" + AppResources.VideoEntryPhoneAgregatorTitle + "\""));
            app.Run("tap " + AppResources.VideoEntryPhoneAgregatorTitle);
            Assert.NotNull(app.ShownWith("Title: \"Kitchen intercom\""));
            app.Run("tap Kitchen intercom");
            try
            {
                var shown = app.ShownWith("[MainView > OutgoingCall]");
                Assert.NotNull(shown);
                Tap(shown, AppResources.CallKey);
                Assert.True(await Within(() => DratazaEngine.Instance.IsInCall()));
                app.Run("answer");
                Assert.True(await Within(() => Reached(CallStatePCL.Connected)));
                Tap(app.ShownWith(AppResources.CloseCallCommandTitle), AppResources.CloseCallCommandTitle);
                Assert.True(await Within(() => Reached(CallStatePCL.End)));
            }
            finally
            {
                new global::Android.OS.Handler(global::Android.OS.Looper.MainLooper).Post(() => Xamarin.Forms.Application.Current.MainPage.Navigation.PopToRootAsync());
                app.Settle();
                app.Run("back");
                app.Run("back");
            }
        }

        /// <summary>
        /// The cameras' view on the phone (its camera bottom panel, no call panel) opens its bottom
        /// panel all the way.
        /// </summary>
        [Fact]
        public async Task TheCamerasViewOpensItsBottomPanel()
        {
            var page = OpenTheCamerasView();
            try
            {
                OnMain(() => page.OpenAllBottomPanel(250));
                Assert.True(await Within(() => page.IsBottomOpen));
            }
            finally
            {
                app.Run("tap Stop label");
                app.BackToTheHome();
            }
        }

        /// <summary>
        /// The cameras' view hidden by another page and shown again, twice, still hears each of its
        /// camera panel's events once.
        /// </summary>
        [Fact]
        public void TheCamerasViewShownAgainHearsItsPanelOnce()
        {
            var page = OpenTheCamerasView();
            try
            {
                for (var i = 0; i < 2; i++)
                {
                    OnMain(() => page.Navigation.PushAsync(new Xamarin.Forms.ContentPage(), false));
                    OnMain(() => page.Navigation.PopAsync(false));
                }
                Assert.NotNull(app.ShownWith("[MainView > OutgoingCall]"));
                var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
                var panel = typeof(global::Widgets.CommonLandscapeView.VideoCall.OutgoingCall.OutgoingCall).GetField("_cameraBottomPanel", flags).GetValue(page);
                int Handlers(Type type, string name) => ((Delegate)type.GetField(name, flags).GetValue(panel))?.GetInvocationList().Length ?? 0;
                Assert.Equal(1, Handlers(typeof(global::Widgets.CommonLandscapeView.VideoCall.View.VideoCallElement.CameraPanel), "ButtonTapped"));
                Assert.Equal(1, Handlers(typeof(global::Widgets.CommonLandscapeView.VideoCall.View.VideoCallElement.CameraBottomPortraitPanel), "thirdActionIcon"));
            }
            finally
            {
                app.Run("tap Stop label");
                app.BackToTheHome();
            }
        }

        /// <summary>
        /// The cameras' view switched from a digital camera that plays to another, whose play is
        /// then called, goes on playing the other (the user switching back and forth).
        /// </summary>
        [Fact]
        public async Task AnotherDigitalCameraPlaysOnOnceSwitchedTo()
        {
            string Stream(string name)
            {
                // Ten seconds of silence, 8 kHz 8-bit mono: a plain WAV file.
                var file = Path.Combine(Path.GetTempPath(), $"camera-{name}-{Environment.ProcessId}.wav");
                using var writer = new BinaryWriter(File.Create(file));
                writer.Write("RIFF"u8.ToArray()); writer.Write(36 + 80000); writer.Write("WAVEfmt "u8.ToArray());
                writer.Write(16); writer.Write((short)1); writer.Write((short)1); writer.Write(8000); writer.Write(8000); writer.Write((short)1); writer.Write((short)8);
                writer.Write("data"u8.ToArray()); writer.Write(80000); writer.Write(Enumerable.Repeat((byte)128, 80000).ToArray());
                return new Uri(file).AbsoluteUri;
            }
            var first = Stream("first");
            var second = Stream("second");
            var page = OpenTheCamerasView();
            try
            {
                OnMain(() => { page.SetDigitalCamera(first); page.MediaPlayerPlay(); });
                var view = (LibVLCSharp.Forms.Shared.VideoView)typeof(global::Widgets.CommonLandscapeView.VideoCall.OutgoingCall.OutgoingCall)
                    .GetField("_videoViewDigital", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(page);
                Assert.True(await Within(() => view.MediaPlayer.IsPlaying));

                // Back and forth between the two, as the user looks at one and then the other.
                for (var i = 1; i <= 10; i++)
                {
                    var other = i % 2 == 1 ? second : first;
                    OnMain(() => { page.SetDigitalCamera(other); page.MediaPlayerPlay(); });
                    await Task.Delay(1000);
                    Assert.Equal(other, view.MediaPlayer.Media?.Mrl);
                    Assert.True(view.MediaPlayer.IsPlaying, $"switch {i}");
                }
            }
            finally
            {
                app.Run("tap Stop label");
                app.BackToTheHome();
                File.Delete(new Uri(first).LocalPath);
                File.Delete(new Uri(second).LocalPath);
            }
        }

        /// <summary>
        /// The call panel of a tablet, with its camera buttons: once the caller has coloured the
        /// first (sequence) button, a tap on the second (fit) one makes it active.
        /// </summary>
        [Fact]
        public void TheFitButtonIsActiveOnceTappedAfterTheSequenceIsColoured()
        {
            global::Widgets.CommonLandscapeView.VideoCall.View.VideoCallElement.VideoCallRightPanel panel = null;
            global::Widgets.IconWidget.IconWidgetView fit = null;
            OnMain(() =>
            {
                panel = new global::Widgets.CommonLandscapeView.VideoCall.View.VideoCallElement.VideoCallRightPanel
                {
                    RightPanelCategory = global::Widgets.CommonLandscapeView.VideoCall.View.VideoCallElement.OutgoingCategory.OutgoingCallCamera
                };
                panel.Init().Wait();
                fit = ((Xamarin.Forms.Grid)panel.FindByName("Grid")).Children.OfType<global::Widgets.IconWidget.IconWidgetView>().Single(i => i.ViewModel.Title == AppResources.FitKey);
                panel.ColorFirstIcon();
                fit.TapCmd.Execute(null);
            });
            Assert.True(panel.IsSecondButtonClicked);
            Assert.Equal(global::Widgets.IconWidget.IconWidgetState.Active, fit.ViewModel.State);
            OnMain(panel.Dispose);
        }
    }
}
