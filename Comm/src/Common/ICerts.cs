/*
 * Contract for obtaining an X509Certificate2 given a certificate file name.
 */
using System.Security.Cryptography.X509Certificates;

namespace Comm.Common
{
    public interface ICerts
    {
        X509Certificate2 GetCertificate(string fileName);
    }
}
