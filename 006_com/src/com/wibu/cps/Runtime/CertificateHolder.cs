/*
 * Process-wide static slot for one X509Certificate2. Certificate() returns null until
 * SetCertificate runs, and each later call replaces the stored value.
 */
using System.Security.Cryptography.X509Certificates;

namespace com.wibu.cps.Runtime
{
    internal class CertificateHolder
    {
        private static X509Certificate2 certificate;

        internal static void SetCertificate(X509Certificate2 value)
        {
            certificate = value;
        }

        internal static X509Certificate2 Certificate()
        {
            return certificate;
        }
    }
}
