/*
 * Reads web server settings from application configuration and derives the listening URLs, the
 * scheme and host shown to Swagger, and whether HTTPS is in effect. Most properties read
 * configuration again on each access. SecurityCertificateEnabled is the exception: a lazy value
 * computes it once from SecurityCertificateConfiguration, SecurityCertificateStore and
 * SecurityCertificateName, so later changes to those settings do not affect it. Host strings are
 * built by replacing the "+" wildcard in a configured URL with the machine's DNS name.
 */
using Calretec.ExpertEstimation.Dtos.ProjectManagement;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Server.Infrastructure;
using Serilog;
using System;
using System.Net;
using System.Security.Cryptography.X509Certificates;

namespace Calretec.ExpertEstimation.Server.WebSites
{
    public static class WebServerConfiguration
    {
        /// <summary>
        /// Lazy so the certificate store is checked once, on first use, and a Required-but-missing
        /// exception is thrown there.
        /// </summary>
        private static readonly Lazy<bool> _securityCertificateEnabledLazy = new Lazy<bool>(GetSecurityCertificateEnabled);

        public const string AdminGroup = "Administrators";
        public const string HttpScheme = "http";
        private const string HttpsScheme = "https";
        /// <summary>
        /// The defaults listen on all host names through "+", on port 1234 for HTTP and 1236 for
        /// HTTPS; GetHostAndPort later swaps "+" for the real host name.
        /// </summary>
        public static string BaseWebUrl => ApplicationConfigurationHelper.GetValueOrDefault("BaseWebUrl", $"{HttpScheme}://+:1234");
        public static string BaseHttpsWebUrl => ApplicationConfigurationHelper.GetValueOrDefault("BaseHttpsWebUrl", $"{HttpsScheme}://+:1236");
        public static string SecurityCertificateName => ApplicationConfigurationHelper.GetValueOrDefault("SecurityCertificateName", "CalretecExpertEstimationServerSelfSigned");

        public static bool SecurityCertificateEnabled => _securityCertificateEnabledLazy.Value;

        public static StoreLocation SecurityCertificateStore
        {
            get
            {
                // The default is the text "LocalMachine", so an unset key parses. This
                // Enum.TryParse overload is case-sensitive, so a value such as "localmachine"
                // fails and takes the fallback below.
                var storeLocation = ApplicationConfigurationHelper.GetValueOrDefault("SecurityCertificateStore", StoreLocation.LocalMachine.ToString());
                if (Enum.TryParse(storeLocation, out StoreLocation location))
                {
                    return location;
                }
                Log.Error($"Failed to parse SecurityCertificateStore from config {storeLocation}, fallback to LocalMachine.");
                return StoreLocation.LocalMachine;
            }
        }

        /// <summary>
        /// Swagger points at HTTPS only when the certificate is Required; Enabled with a
        /// certificate present still advertises HTTP.
        /// </summary>
        public static string SwaggerScheme => SecurityCertificateConfiguration == SecurityCertificateConfiguration.Required ? HttpsScheme : HttpScheme;
        public static string SwaggerHostAndPort
        {
            get
            {
                // The false argument leaves the scheme off, because Swagger takes the scheme from
                // SwaggerScheme.
                var hostAndPort = SecurityCertificateConfiguration == SecurityCertificateConfiguration.Required ? GetHostAndPort(HttpsScheme, BaseHttpsWebUrl, false) : GetHostAndPort(HttpScheme, BaseWebUrl, false);
                // Trailing slashes are removed, e.g. "host:1234/" becomes "host:1234".
                return hostAndPort.TrimEnd('/');
            }
        }
        /// <summary>
        /// Unlike Swagger, this follows whether a certificate was actually found.
        /// </summary>
        public static string HostNameBaseWebUrl => SecurityCertificateEnabled ? GetHostAndPort(HttpsScheme, BaseHttpsWebUrl, true) : GetHostAndPort(HttpScheme, BaseWebUrl, true);

        public static SecurityCertificateConfiguration SecurityCertificateConfiguration
        {
            get
            {
                // With no configured value this is Enabled, which uses HTTPS only when the
                // certificate is found.
                return ApplicationConfigurationHelper.GetValueOrDefault("SecurityCertificate", SecurityCertificateConfiguration.Enabled);
            }
        }

        /// <summary>
        /// Disabled gives false; found gives true; missing gives an exception under Required and a
        /// warning plus false under Enabled.
        /// </summary>
        private static bool GetSecurityCertificateEnabled()
        {
            var securityCertificateConfig = WebServerConfiguration.SecurityCertificateConfiguration;
            if (securityCertificateConfig == SecurityCertificateConfiguration.Disabled)
            {
                return false;
            }

            var securityCertificateStore = WebServerConfiguration.SecurityCertificateStore;
            var securityCertificateName = WebServerConfiguration.SecurityCertificateName;
            // The certificate is located only by store and name.
            var securityCertificateFound = X509CertificateUtils.Exists(securityCertificateStore, securityCertificateName);
            if (securityCertificateFound)
            {
                return true;
            }
            // Reaching this line means the certificate is missing, so only Required stops startup;
            // Enabled degrades to HTTP.
            if (securityCertificateConfig == SecurityCertificateConfiguration.Required)
            {
                throw new InvalidOperationException($"Certificate {securityCertificateName} was not found in {securityCertificateStore}, cannot continue as a certificate is required.");
            }

            Log.Warning("Certificate {name} was not found in store {store}. SecurityCertificateEnabled reverting to false.", securityCertificateName, securityCertificateStore);
            return false;
        }

        private static string GetHostAndPort(string scheme, string url, bool includeScheme)
        {
            // Resolves the machine's DNS name on every call.
            var hostName = Dns.GetHostEntry(Dns.GetHostName()).HostName;
            var hostAndPort = url.Replace(scheme + "://+", hostName);
            if (!includeScheme)
            {
                return hostAndPort;
            }
            return $"{scheme}://{hostAndPort}";
        }

        public static class Environments
        {
            /// <summary>
            /// Groups the Development and UserAcceptance values so callers can test for either
            /// through one array.
            /// </summary>
            public static readonly SupportedEnvironment[] AllDevelopmentEnvironments = { SupportedEnvironment.Development, SupportedEnvironment.UserAcceptance };
        }
    }
}
