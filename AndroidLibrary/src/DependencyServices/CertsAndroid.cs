using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using Comm.Common;

[assembly: Xamarin.Forms.Dependency(typeof(AndroidLibrary.DependencyServices.CertsAndroid))]
namespace AndroidLibrary.DependencyServices
{
    /// <summary>
    /// Certificates come packaged in the app's assets: the first asset (by name) whose name ends
    /// with the given file name or extension (".crt" for the CA, ".p12" for the device's own), or
    /// null when there is none.
    /// </summary>
    public class CertsAndroid : ICerts
    {
        public X509Certificate2 GetCertificate(string fileName)
        {
            var assets = Android.App.Application.Context.Assets;
            var name = assets.List(string.Empty).FirstOrDefault(n => n.EndsWith(fileName, StringComparison.OrdinalIgnoreCase));
            if (name == null)
            {
                return null;
            }

            using (var stream = assets.Open(name))
            using (var memory = new MemoryStream())
            {
                stream.CopyTo(memory);
                return new X509Certificate2(memory.ToArray());
            }
        }
    }
}
