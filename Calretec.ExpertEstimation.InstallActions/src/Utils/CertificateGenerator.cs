/*
 * Builds a self-signed RSA server-authentication certificate with BouncyCastle, and moves
 * certificates in and out of the personal store at a Windows store location.
 * CreateSelfSignedCertificate makes a key pair and a serial number. GenerateCertificate then
 * assembles the X.509 v3 fields and extensions and signs them with the subject's own key.
 * ConvertCertificate packs the certificate and private key into an in-memory PKCS#12 blob and
 * reloads it as an X509Certificate2 with a persisted machine key. One SecureRandom instance feeds
 * key generation, the serial, the signature and the PKCS#12 encoding. TryGetValidCertificate is
 * the lookup callers use both to reuse certificates and to choose which one to bind or remove.
 */
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.Pkcs;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Crypto.Prng;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Utilities;
using Org.BouncyCastle.X509;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using X509Certificate = Org.BouncyCastle.X509.X509Certificate;

namespace Calretec.ExpertEstimation.InstallActions.Utils
{
    public static class CertificateGenerator
    {
        /// <summary>
        /// An X509Store built with only a location opens the personal (My) store; the using block
        /// closes it after the add.
        /// </summary>
        public static void InstallCertificateInWindowsStore(StoreLocation storeLocation, X509Certificate2 convertedCertificate)
        {
            using (var x509Store = new X509Store(storeLocation))
            {
                x509Store.Open(OpenFlags.ReadWrite);
                x509Store.Add(convertedCertificate);
            }
        }

        /// <summary>
        /// Removes from the same personal store that InstallCertificateInWindowsStore adds to.
        /// </summary>
        public static void UnInstallCertificateInWindowsStore(StoreLocation storeLocation, X509Certificate2 convertedCertificate)
        {
            using (var x509Store = new X509Store(storeLocation))
            {
                x509Store.Open(OpenFlags.ReadWrite);
                x509Store.Remove(convertedCertificate);
            }
        }

        /// <summary>
        /// FindBySubjectName matches any subject name containing the given text, and validOnly
        /// false keeps untrusted self-signed certificates in the results. The first match whose
        /// NotAfter is still in the future is returned, and NotBefore is not checked. When every
        /// match has expired, or none match, the result is false with a null certificate.
        /// </summary>
        public static bool TryGetValidCertificate(StoreLocation storeLocation, string certificateName, out X509Certificate2 certificate)
        {
            certificate = null;
            using (var x509Store = new X509Store(storeLocation))
            {
                x509Store.Open(OpenFlags.ReadOnly);
                var certificates = x509Store.Certificates.Find(X509FindType.FindBySubjectName, certificateName, false);
                if (certificates.Count == 0)
                {
                    return false;
                }
                // NotAfter is expressed in local time, so it is compared with the local
                // DateTime.Now.
                var now = DateTime.Now;
                foreach (var x509certificate in certificates)
                {
                    if (x509certificate.NotAfter <= now)
                    {
                        continue;
                    }
                    certificate = x509certificate;
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// The public entry point always requests the server-authentication extended key usage.
        /// </summary>
        public static X509Certificate2 CreateSelfSignedCertificate(string subjectName, string[] subjectAlternativeNames)
        {
            return CreateSelfSignedCertificate(subjectName, subjectAlternativeNames, new[] { KeyPurposeID.IdKPServerAuth });
        }

        /// <summary>
        /// Issuer equals subject: one key pair and one serial serve both roles, so the certificate
        /// names and signs itself and is not a CA.
        /// </summary>
        private static X509Certificate2 CreateSelfSignedCertificate(string subjectName, string[] subjectAlternativeNames, KeyPurposeID[] usages)
        {
            var issuerName = subjectName;
            var random = GetSecureRandom();
            // The strength argument is the RSA modulus size in bits.
            var subjectKeyPair = GenerateKeyPair(random, 2048);
            var issuerKeyPair = subjectKeyPair;
            var subjectSerialNumber = GenerateSerialNumber(random);
            var issuerSerialNumber = subjectSerialNumber;
            var bouncyCert = GenerateCertificate(random, subjectName, subjectKeyPair, subjectSerialNumber, subjectAlternativeNames, issuerName, issuerKeyPair, issuerSerialNumber, false, usages);
            return ConvertCertificate(bouncyCert, subjectKeyPair, random);
        }

        private static SecureRandom GetSecureRandom()
        {
            // Seeds BouncyCastle's generator from the Windows CryptoAPI random source.
            return new SecureRandom(new CryptoApiRandomGenerator());
        }

        private static X509Certificate GenerateCertificate(SecureRandom random, string subjectName, AsymmetricCipherKeyPair subjectKeyPair, BigInteger subjectSerialNumber, string[] subjectAlternativeNames, string issuerName, AsymmetricCipherKeyPair issuerKeyPair, BigInteger issuerSerialNumber, bool isCertificateAuthority, KeyPurposeID[] usages)
        {
            var certificateGenerator = new X509V3CertificateGenerator();

            certificateGenerator.SetSerialNumber(subjectSerialNumber);

            var issuerDN = new X509Name("CN=" + issuerName);
            certificateGenerator.SetIssuerDN(issuerDN);

            var subjectDN = new X509Name("CN=" + subjectName);
            certificateGenerator.SetSubjectDN(subjectDN);

            // Validity starts at midnight UTC of the current day, whatever the time of creation,
            // and runs ten calendar years from that midnight.
            var notBefore = DateTime.UtcNow.Date;
            var notAfter = notBefore.AddYears(10);

            certificateGenerator.SetNotBefore(notBefore);
            certificateGenerator.SetNotAfter(notAfter);

            certificateGenerator.SetPublicKey(subjectKeyPair.Public);

            AddAuthorityKeyIdentifier(certificateGenerator, issuerDN, issuerKeyPair, issuerSerialNumber);
            AddSubjectKeyIdentifier(certificateGenerator, subjectKeyPair);
            AddBasicConstraints(certificateGenerator, isCertificateAuthority);

            // Both extensions are optional: a null or empty array leaves them out.
            if (usages != null && usages.Any())
            {
                AddExtendedKeyUsage(certificateGenerator, usages);
            }

            if (subjectAlternativeNames != null && subjectAlternativeNames.Any())
            {
                AddSubjectAlternativeNames(certificateGenerator, subjectAlternativeNames);
            }

            // Signs with SHA-512 and RSA using the subject's private key, which for a self-signed
            // certificate is also the issuer key.
            var signatureFactory = new Asn1SignatureFactory(PkcsObjectIdentifiers.Sha512WithRsaEncryption.ToString(), subjectKeyPair.Private, random);

            return certificateGenerator.Generate(signatureFactory);
        }

        private static BigInteger GenerateSerialNumber(SecureRandom random)
        {
            // The range is inclusive at both ends, so the serial is a positive value from 1 to
            // Int64.MaxValue.
            return BigIntegers.CreateRandomInRange(BigInteger.One, BigInteger.ValueOf(Int64.MaxValue), random);
        }

        private static AsymmetricCipherKeyPair GenerateKeyPair(SecureRandom random, int strength)
        {
            var keyGenerationParameters = new KeyGenerationParameters(random, strength);

            var keyPairGenerator = new RsaKeyPairGenerator();
            keyPairGenerator.Init(keyGenerationParameters);

            return keyPairGenerator.GenerateKeyPair();
        }

        private static void AddAuthorityKeyIdentifier(X509V3CertificateGenerator certificateGenerator, X509Name issuerDN, AsymmetricCipherKeyPair issuerKeyPair, BigInteger issuerSerialNumber)
        {
            // Built from the issuer's public key, name and serial; with issuer equal to subject,
            // these describe the certificate itself.
            var authorityKeyIdentifier = new AuthorityKeyIdentifier(SubjectPublicKeyInfoFactory.CreateSubjectPublicKeyInfo(issuerKeyPair.Public), new GeneralNames(new GeneralName(issuerDN)), issuerSerialNumber);

            certificateGenerator.AddExtension(X509Extensions.AuthorityKeyIdentifier.Id, false, authorityKeyIdentifier);
        }

        private static void AddSubjectAlternativeNames(X509V3CertificateGenerator certificateGenerator, IEnumerable<string> subjectAlternativeNames)
        {
            // Each name is encoded as a DNS-name entry; the only caller passes the host name.
            var subjectAlternativeNamesExtension = new DerSequence(
                subjectAlternativeNames.Select(name => new GeneralName(GeneralName.DnsName, name))
                .ToArray<Asn1Encodable>());

            certificateGenerator.AddExtension(X509Extensions.SubjectAlternativeName.Id, false, subjectAlternativeNamesExtension);
        }

        private static void AddExtendedKeyUsage(X509V3CertificateGenerator certificateGenerator, KeyPurposeID[] usages)
        {
            certificateGenerator.AddExtension(X509Extensions.ExtendedKeyUsage.Id, false, new ExtendedKeyUsage(usages));
        }

        private static void AddBasicConstraints(X509V3CertificateGenerator certificateGenerator, bool isCertificateAuthority)
        {
            // Marked critical, with the CA flag taken from the argument, which is false on the
            // self-signed path.
            certificateGenerator.AddExtension(X509Extensions.BasicConstraints.Id, true, new BasicConstraints(isCertificateAuthority));
        }

        private static void AddSubjectKeyIdentifier(X509V3CertificateGenerator certificateGenerator, AsymmetricCipherKeyPair subjectKeyPair)
        {
            var subjectKeyIdentifierExtension = new SubjectKeyIdentifier(SubjectPublicKeyInfoFactory.CreateSubjectPublicKeyInfo(subjectKeyPair.Public));
            certificateGenerator.AddExtension(X509Extensions.SubjectKeyIdentifier.Id, false, subjectKeyIdentifierExtension);
        }

        /// <summary>
        /// The key entry carries the certificate as its one-element chain under the same alias, so
        /// the PKCS#12 import pairs the private key with the certificate. The alias is the subject
        /// DN string.
        /// </summary>
        private static X509Certificate2 ConvertCertificate(X509Certificate certificate, AsymmetricCipherKeyPair subjectKeyPair, SecureRandom random)
        {
            // Protects only the in-memory PFX between BouncyCastle and the store import; set in app.config.
            var password = ConfigurationManager.AppSettings["PfxPassword"] ?? string.Empty;
            var store = new Pkcs12StoreBuilder().Build();

            var friendlyName = certificate.SubjectDN.ToString();
            var certificateEntry = new X509CertificateEntry(certificate);

            store.SetCertificateEntry(friendlyName, certificateEntry);

            store.SetKeyEntry(friendlyName, new AsymmetricKeyEntry(subjectKeyPair.Private), new[] { certificateEntry });

            var stream = new MemoryStream();
            store.Save(stream, password.ToCharArray(), random);

            // MachineKeySet puts the private key in the machine key container, and PersistKeySet
            // keeps it after this object goes away, so the certificate added to the store still
            // has a usable private key. Exportable allows the key to be exported later.
            return new X509Certificate2(stream.ToArray(), password, X509KeyStorageFlags.Exportable | X509KeyStorageFlags.MachineKeySet | X509KeyStorageFlags.PersistKeySet);
        }
    }
}
