using Android.Content;
using MobileByMe.Droid;
using MobileByMe.Droid.Services;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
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
        /// On screen a label of one line stays on one line, and an HTML label shows its markup
        /// as formatted text, cut with an ellipsis when it is single-line.
        /// </summary>
        [Fact]
        public void LabelsKeepToOneLineAndHtmlLabelsShowTheirMarkupAsText()
        {
            var context = new global::Android.App.Activity();
            Forms.Init(context, null);

            var label = (LabelRenderer)Platform.CreateRendererWithContext(new Label { Text = "Kitchen", MaxLines = 1 }, context);
            var html = (LabelRenderer)Platform.CreateRendererWithContext(new global::Widgets.Common.HtmlFormattedLabel { Text = "<b>Door</b> open", IsSingleLine = true }, context);

            Assert.True(label.Control.IsSingleLine);
            Assert.Equal("Door open", html.Control.Text);
            Assert.Equal(global::Android.Text.TextUtils.TruncateAt.End, html.Control.Ellipsize);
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

        /// <summary>
        /// Without a line limit the label keeps to the lines that fit its height, and ends the last
        /// of them with an ellipsis.
        /// </summary>
        [Fact]
        public void EllipsizingTextViewWithoutALineLimitKeepsToTheLinesItsHeightHolds()
        {
            var view = new AndroidLibrary.CustomRenderer.EllipsizingTextView(new global::Android.App.Activity());
            view.Ellipsize = global::Android.Text.TextUtils.TruncateAt.End;
            view.TextSize = 10;
            view.Measure(100, 26);
            view.Layout(0, 0, 100, 26);
            view.SetText(new Java.Lang.String("Front door, garage door and gate are open"), global::Android.Widget.TextView.BufferType.Spannable);

            view.Draw(new global::Android.Graphics.Canvas());

            Assert.True(view.IsEllipsized());
            Assert.Equal("Front door, garage door and gate are\u2026", view.Text);
        }
    }
}
