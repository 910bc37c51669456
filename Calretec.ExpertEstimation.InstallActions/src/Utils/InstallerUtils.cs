/*
 * Wraps the service and certificate steps behind Program's actions. Services are registered and
 * removed by running the server executable's installers through ManagedInstallerClass, and started
 * or stopped through ServiceController by service name. The certificate helpers act on what
 * TryGetValidCertificate finds: generation reuses a valid match instead of creating another, and
 * removal takes only the first valid match.
 */
using System;
using System.Configuration.Install;
using System.Net;
using System.ServiceProcess;
using System.Security.Cryptography.X509Certificates;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Prng;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Utilities;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Asn1.Pkcs;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Asn1;

namespace Calretec.ExpertEstimation.InstallActions.Utils
{
    internal static class InstallerUtils
    {
        /// <summary>
        /// Subject name of the generated certificate and the default lookup name; Program compares
        /// configured names against it to decide whether generation is allowed.
        /// </summary>
        public const string CalretecExpertEstimationServerSelfSigned = "CalretecExpertEstimationServerSelfSigned";

        public static void InstallThenStartService(string serviceName, string serverPath)
        {
            Console.Write("Install service " + serverPath);
            // Passing just the executable path runs its installers, which register the service
            // under the name used next.
            ManagedInstallerClass.InstallHelper(new string[] { serverPath });
            using (var service = new ServiceController(serviceName))
            {
                Console.Write("Start service " + serviceName);
                // Start returns once the request is sent, without waiting for the Running state.
                service.Start();
            }
        }

        /// <summary>
        /// Stopping is skipped when the service reports it cannot stop, but the service still has
        /// to reach Stopped within one minute. Any other outcome ends in an exception before the
        /// uninstall runs. A service that is not installed makes the first status query throw.
        /// </summary>
        public static void StopAndUninstallService(string serviceName, string serverPath)
        {
            using (var service = new ServiceController(serviceName))
            {
                Console.Write("Stop service " + serviceName);
                if (service.CanStop)
                {
                    service.Stop();
                }
                service.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromMinutes(1));
                if (service.Status != ServiceControllerStatus.Stopped)
                {
                    throw new InvalidOperationException($"{serviceName} is currently in the state {service.Status}, unable to uninstall service.");
                }

                Console.Write("Uninstall service " + serverPath);
                // /u runs the same installers in uninstall mode.
                ManagedInstallerClass.InstallHelper(new string[] { "/u", serverPath });
            }
        }

        /// <summary>
        /// Returns the thumbprint of an unexpired certificate matching certificateName if one
        /// exists, so repeated runs do not create duplicates. Otherwise it creates one with the
        /// host name as its only DNS alternative name, adds it to the store, and returns its
        /// thumbprint for the netsh binding.
        /// </summary>
        public static string GenerateAndInstallCertificate(StoreLocation storeLocation, string certificateName = CalretecExpertEstimationServerSelfSigned)
        {
            if (CertificateGenerator.TryGetValidCertificate(storeLocation, certificateName, out var certificate))
            {
                Console.WriteLine("Certificate CalretecExpertEstimationServerSelfSigned already exists.");
                return certificate.Thumbprint;
            }

            Console.WriteLine("Creating Self Signed Certificate CalretecExpertEstimationServerSelfSigned.");

            var hostname = GetHostName();
            certificate = CertificateGenerator.CreateSelfSignedCertificate(CalretecExpertEstimationServerSelfSigned, new string[] { hostname });
            if (certificate == null)
            {
                throw new Exception("Failed to create certificate");
            }
            CertificateGenerator.InstallCertificateInWindowsStore(storeLocation, certificate);
            return certificate.Thumbprint;
        }

        /// <summary>
        /// Falls back from the DNS host name to the machine name, then to "localhost", printing
        /// each failure.
        /// </summary>
        private static string GetHostName()
        {
            try
            {
                return Dns.GetHostName();
            }
            catch (Exception ex)
            {
                Console.WriteLine("Failed to get Host Name, " + ex.Message);
            }

            try
            {
                return Environment.MachineName;
            }
            catch (Exception ex)
            {
                Console.WriteLine("Failed to get Machine Name, " + ex.Message);
            }

            return "localhost";
        }

        /// <summary>
        /// Only the first unexpired match is removed; expired copies stay, and a missing
        /// certificate makes this a silent no-op.
        /// </summary>
        public static void UninstallCertificate(StoreLocation storeLocation)
        {
            if (!CertificateGenerator.TryGetValidCertificate(storeLocation, CalretecExpertEstimationServerSelfSigned, out var certificate))
            {
                return;
            }
            CertificateGenerator.UnInstallCertificateInWindowsStore(storeLocation, certificate);
        }
    }
}
