using System.Security.Cryptography.X509Certificates;

namespace Calretec.ExpertEstimation.Server.Infrastructure
{
    public static class X509CertificateUtils
    {
        /// <summary>
        /// True when the personal store at the given location, opened as the install step opens it
        /// (new X509Store(location), "MY"), holds a certificate whose subject name is the given name,
        /// as the install step creates it ("CN=" + name). Expired certificates count as well.
        /// </summary>
        public static bool Exists(StoreLocation storeLocation, string certificateName)
        {
            using (var store = new X509Store(storeLocation))
            {
                store.Open(OpenFlags.ReadOnly);
                var certificates = store.Certificates.Find(X509FindType.FindBySubjectName, certificateName, false);
                return certificates.Count > 0;
            }
        }
    }
}
