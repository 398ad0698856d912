using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using ByMeLib.Interfaces;
using Comm.Interfaces;
using MobileByMe.Droid;
using MobileByMe.Droid.Services;
using MobileByMe.Interfaces;
using Xamarin.Forms;
using Xunit;

namespace MobileByMe.Tests.Android
{
    public class AndroidServicesTests
    {
        /// <summary>
        /// Android loads every assembly of the app's package before the app runs, so Forms'
        /// dependency service finds them whichever test first asks it for a service.
        /// </summary>
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void LoadAppPackage()
        {
            _ = typeof(OpenAlexa).Assembly;
            _ = typeof(AndroidLibrary.Resource).Assembly;
        }

        /// <summary>
        /// After the host's Forms.Init, each service the Android side registers with
        /// [assembly: Dependency] resolves, for every interface of the project it implements, to
        /// that implementation, as DependencyService.Get finds it when the app runs.
        /// </summary>
        [Fact]
        public void FormsInitResolvesEveryRegisteredDependencyService()
        {
            var activity = new global::Android.App.Activity();
            Forms.Init(activity, null);
            Xamarin.Essentials.Platform.Init(activity, null);

            var get = typeof(DependencyService).GetMethod(nameof(DependencyService.Get), new[] { typeof(DependencyFetchTarget) });
            var implementors = new[] { typeof(OpenAlexa).Assembly, typeof(AndroidLibrary.Resource).Assembly }
                .SelectMany(a => a.GetCustomAttributesData())
                .Where(d => d.AttributeType == typeof(DependencyAttribute))
                .Select(d => (Type)d.ConstructorArguments[0].Value)
                .ToList();
            Assert.Contains(typeof(OpenAlexa), implementors);

            foreach (var implementor in implementors)
            {
                foreach (var service in implementor.GetInterfaces().Where(i => !i.Namespace.StartsWith("System") && !i.Namespace.StartsWith("Java") && !i.Namespace.StartsWith("Android")))
                {
                    Assert.IsType(implementor, get.MakeGenericMethod(service).Invoke(null, new object[] { DependencyFetchTarget.GlobalInstance }));
                }
            }
        }

        /// <summary>
        /// A boot broadcast reaches the boot receiver, which starts the wake-up service through
        /// the host; a stop request then stops it.
        /// </summary>
        [Fact]
        public void BootBroadcastStartsTheWakeUpServiceAndStopStopsIt()
        {
            var context = global::Android.App.Application.Context;

            new BootReceiver().OnReceive(context, new Intent(Intent.ActionBootCompleted));
            Assert.True(WakeUpService.IsStarted);

            WakeUpService.Stop(context);
            Assert.False(WakeUpService.IsStarted);
        }

        /// <summary>
        /// Only an off-hook phone counts as a phone call in progress: a ringing phone does not
        /// stop the intercom call from being answered.
        /// </summary>
        [Fact]
        public void PhoneCallManagerCountsOnlyOffHookAsInCall()
        {
            var telephony = (global::Android.Telephony.TelephonyManager)global::Android.App.Application.Context
                .GetSystemService(Context.TelephonyService);
            var manager = new MobileByMe.Droid.DependencyServices.PhoneCallDependencyService();

            telephony.CallState = global::Android.Telephony.CallState.Ringing;
            Assert.False(manager.IsInCall());

            telephony.CallState = global::Android.Telephony.CallState.Offhook;
            Assert.True(manager.IsInCall());

            telephony.CallState = global::Android.Telephony.CallState.Idle;
        }

        /// <summary>
        /// After Forms.Init the renderers the Android side exports are the ones Forms creates:
        /// a plain label gets MyLabelRenderer, an HTML label shows its markup as text.
        /// </summary>
        [Fact]
        public void FormsInitCreatesTheExportedLabelRenderers()
        {
            var context = new global::Android.App.Activity();
            Forms.Init(context, null);

            var label = Xamarin.Forms.Platform.Android.Platform.CreateRendererWithContext(new Label { Text = "Kitchen", MaxLines = 1 }, context);
            var html = Xamarin.Forms.Platform.Android.Platform.CreateRendererWithContext(new global::Widgets.Common.HtmlFormattedLabel { Text = "<b>Door</b> open" }, context);

            var labelRenderer = Assert.IsType<AndroidLibrary.CustomRenderer.MyLabelRenderer>(label);
            Assert.True(labelRenderer.Control.IsSingleLine);
            var htmlRenderer = Assert.IsType<AndroidLibrary.CustomRenderer.CustomHtmlFormattedLabelRenderer>(html);
            Assert.Equal("Door open", htmlRenderer.Control.Text);
        }

        /// <summary>
        /// A text longer than the label's lines is cut at a word and ends with an ellipsis, with
        /// trailing punctuation dropped before it.
        /// </summary>
        [Fact]
        public void EllipsizingTextViewCutsAtAWordAndEndsWithAnEllipsis()
        {
            var view = new AndroidLibrary.CustomRenderer.EllipsizingTextView(new global::Android.App.Activity());
            view.SetMaxLines(1);
            view.Ellipsize = global::Android.Text.TextUtils.TruncateAt.End;
            view.TextSize = 10;
            view.Measure(100, 40);
            view.SetText(new Java.Lang.String("Front door, garage door and gate are open"), global::Android.Widget.TextView.BufferType.Spannable);

            view.Draw(new global::Android.Graphics.Canvas());

            Assert.True(view.IsEllipsized());
            Assert.Equal("Front door\u2026", view.Text);
        }
    }
}
