/*
 * Lazily loads the device certificate through the Xamarin.Forms DependencyService and derives the
 * device serial from the first component of its subject name. Both are cached in static fields for
 * the life of the process.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using Xamarin.Forms;
using Comm.Common;

namespace Comm.IPConnector
{


    public static class Info
    {

        private static string _deviceSerial;

        private static X509Certificate2 _certificate;

        public static string DeviceSerial
        {
            get
            {
                // Only null triggers the lookup, so an assigned empty string sticks. A failed
                // lookup leaves null, and the next read tries again.
                if (_deviceSerial == null)
                {
                    SetupDeviceSerialNumber();
                }

                return _deviceSerial;
            }
            set
            {
                _deviceSerial = value;
            }
        }

        public static string DeviceName { get; set; }

        public static X509Certificate2 Certificate
        {
            get
            {
                if (_certificate == null)
                {
                    SetupCertificate();
                }
                return _certificate;
            }
            private set
            {
                _certificate = value;
            }
        }
        
        public static void SetupCertificate()
        {
            _certificate = DependencyService.Get<ICerts>().GetCertificate(".p12");
        }
        
        public static void SetupDeviceSerialNumber()
        {
            if (_certificate == null) { SetupCertificate();}
            if (String.IsNullOrWhiteSpace(_deviceSerial) && _certificate != null)
            {
                // Takes the first comma-separated part of the subject and drops its first three
                // characters. For example, CN=ABC123, O=X gives ABC123.
                _deviceSerial = _certificate.SubjectName.Name?.Split(',')[0]?.Substring(3);
            }
        }
    }
}
