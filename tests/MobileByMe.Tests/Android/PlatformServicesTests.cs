using System;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Android.Content;
using AndroidLibrary.DependencyServices;
using Widgets;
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
    }
}
