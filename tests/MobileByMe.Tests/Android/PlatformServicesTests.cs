using System;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Android.Content;
using AndroidLibrary.DependencyServices;
using Syncfusion.SfChart.XForms;
using Widgets;
using Widgets.LineChartWidget;
using Xunit;

namespace MobileByMe.Tests.Android
{
    public class PlatformServicesTests
    {
        /// <summary>
        /// The gateway CA is the packaged asset with the asked extension; with none packaged there
        /// is no certificate (null), not a failure.
        /// </summary>
        [Fact]
        public void CertificatesAreTheAssetWithTheExtensionOrNull()
        {
            var assets = Directory.CreateTempSubdirectory().FullName;
            var previous = Environment.GetEnvironmentVariable("ANDROID_ASSETS");
            Environment.SetEnvironmentVariable("ANDROID_ASSETS", assets);
            try
            {
                using (var key = RSA.Create(2048))
                {
                    var ca = new CertificateRequest("CN=Home CA", key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1)
                        .CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddDays(1));
                    File.WriteAllBytes(Path.Combine(assets, "home_ca.crt"), ca.Export(X509ContentType.Cert));
                }
                File.WriteAllText(Path.Combine(assets, "dratazarc_default"), "[sip]");

                Assert.Equal("CN=Home CA", new CertsAndroid().GetCertificate(".crt").Subject);
                Assert.Null(new CertsAndroid().GetCertificate(".p12"));
            }
            finally
            {
                Environment.SetEnvironmentVariable("ANDROID_ASSETS", previous);
                Directory.Delete(assets, true);
            }
        }

        /// <summary>
        /// The SD card's mount and removal broadcasts reach the listeners (the ringtone player
        /// lists the card's ringtones from the path): the card's root while mounted, no path after.
        /// </summary>
        [Fact]
        public void SdCardMountAndRemovalReachTheListeners()
        {
            var context = global::Android.App.Application.Context;
            var sdCard = new SdCardManager().GetInstance();
            string heard = "none";
            sdCard.MediaEvent += (s, e) => heard = e.Path;

            context.SendBroadcast(new Intent(Intent.ActionMediaMounted, global::Android.Net.Uri.Parse("file:///storage/card")));
            Assert.True(sdCard.IsMounted);
            Assert.Equal("/storage/card", heard);
            Assert.True(sdCard.IsMountedWithoutSerialTxt);

            context.SendBroadcast(new Intent(Intent.ActionMediaRemoved, global::Android.Net.Uri.Parse("file:///storage/card")));
            Assert.False(sdCard.IsMounted);
            Assert.Null(heard);
        }
    
        /// <summary>
        /// The trackball shows the point under the touch: on a category axis points stand at
        /// their index across the plot, and of two series' points there the one nearest in value.
        /// </summary>
        [Fact]
        public void TheTrackballPointIsTheOneNearestTheTouch()
        {
            var day = new DateTime(2026, 3, 1);
            var power = new[] { new ChartDataPoint(day, 10), new ChartDataPoint(day.AddDays(1), 20), new ChartDataPoint(day.AddDays(2), 30) };
            var gas = new[] { new ChartDataPoint(day, 80), new ChartDataPoint(day.AddDays(1), 90), new ChartDataPoint(day.AddDays(2), 100) };
            var chart = new SfChart { PrimaryAxis = new CategoryAxis { ItemCount = 3 }, SecondaryAxis = new NumericalAxis { Minimum = 0, Maximum = 100 } };
            chart.Series.Add(new AreaSeries { ItemsSource = power });
            chart.Series.Add(new AreaSeries { ItemsSource = gas });
            chart.Layout(new Xamarin.Forms.Rectangle(0, 0, 200, 100));
            var service = new ChartDependencyService();

            Assert.Same(power[1], service.GetNearestPoints(110, 85, chart));
            Assert.Same(gas[2], service.GetNearestPoints(190, 5, chart));
            Assert.False(service.IsTouchedInPlotArea(210, 50, chart));
        }
    }
}
