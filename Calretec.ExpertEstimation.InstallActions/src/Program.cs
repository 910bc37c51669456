/*
 * Runs one install-time action chosen by the first command-line argument: installing or removing
 * the server's Windows service, or creating, binding and removing its HTTPS certificate. Main
 * builds the server executable path from the optional second argument and then dispatches the
 * action. The service and certificate actions read the server's .config file next to that
 * executable for the HTTPS port, certificate store, certificate name and on/off switch. The
 * createcertificate and netsh actions use only command-line values and defaults. Port text from
 * either source passes through ParseServerPortOrDefault before reaching the netsh helpers.
 * Exceptions that escape an action are printed and become the exit code, but each config-driven
 * certificate step catches and prints its own errors.
 */
using Calretec.ExpertEstimation.InstallActions.Utils;
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;

namespace Calretec.ExpertEstimation.InstallActions
{
    public static class Program
    {
        /// <summary>
        /// appSettings key in the server config holding the HTTPS base URL from which GetHttpsPort
        /// takes the port.
        /// </summary>
        private const string BaseHttpsWebUrl = "BaseHttpsWebUrl";
        /// <summary>
        /// appSettings key whose value, parsed as SecurityCertificateConfiguration, can switch
        /// certificate and binding work off.
        /// </summary>
        private const string SecurityCertificate = "SecurityCertificate";
        /// <summary>
        /// appSettings key naming the StoreLocation to search and install in.
        /// </summary>
        private const string SecurityCertificateStore = "SecurityCertificateStore";
        /// <summary>
        /// appSettings key naming the certificate subject to bind; a blank or missing value means
        /// the self-signed certificate this tool generates.
        /// </summary>
        private const string SecurityCertificateName = "SecurityCertificateName";
        /// <summary>
        /// Windows service name used to start and stop the service after its installer has
        /// registered it.
        /// </summary>
        private const string ServiceName = "Expert Estimation Server";
        /// <summary>
        /// Server executable file name; its config file is this path plus ".config".
        /// </summary>
        private const string ServerName = "Calretec.ExpertEstimation.Server.exe";
        /// <summary>
        /// Port used whenever neither the config URL nor the command line gives a usable positive
        /// port.
        /// </summary>
        private const int DefaultHttpsPort = 1236;
        /// <summary>
        /// Store used by the command-line certificate actions and whenever the config names no
        /// valid store.
        /// </summary>
        private static readonly StoreLocation _defaultCertificateStoreLocation = StoreLocation.LocalMachine;

        /// <summary>
        /// Arguments are positional: action, server folder, HTTPS port, certificate name. Each
        /// later one is read only if present and otherwise stays an empty string.
        /// </summary>
        private static void Main(string[] args)
        {
            // A "?" in any position wins over the action, and PrintHelp then waits for a line of
            // input.
            if (args.Length == 0 || args.Any(a => a == "?"))
            {
                PrintHelp();
                return;
            }

            // Lowercasing makes the action match case-insensitively, so ServiceStart and
            // servicestart choose the same branch.
            var action = args[0].ToLower();
            var serverLocation = string.Empty;
            var commandLineHttpsPort = string.Empty;
            var certificateName = string.Empty;
            if (args.Length > 1)
            {
                serverLocation = args[1];
            }

            if (args.Length > 2)
            {
                commandLineHttpsPort = args[2];
            }

            if (args.Length > 3)
            {
                certificateName = args[3];
            }

            // With no folder argument, Path.Combine yields just the file name, which GetFullPath
            // resolves against the current directory; a relative folder is resolved the same way.
            var serverPath = Path.GetFullPath(Path.Combine(serverLocation, ServerName));

            try
            {
                switch (action)
                {
                    case "servicestop":
                        ServiceStop(serverPath);
                        break;
                    case "servicestart":
                        ServiceStart(serverPath);
                        break;
                    case "installcertificate":
                        InstallCertificate(serverPath);
                        break;
                    case "uninstallcertificate":
                        UninstallCertificate(serverPath);
                        break;
                    case "createcertificate":
                        CreateCertificate();
                        break;
                    case "addnetshbinding":
                        // The netsh actions ignore the server config; this binding looks the
                        // certificate up in the default LocalMachine store.
                        AddNetShBinding(certificateName, commandLineHttpsPort, _defaultCertificateStoreLocation);
                        break;
                    case "deletenetshbinding":
                        DeleteNetShBinding(commandLineHttpsPort);
                        break;
                    case "showexamples":
                        ShowExamples();
                        break;
                    default:
                        // ArgumentException is a SystemException, so an unknown action exits with
                        // that exception's HResult.
                        throw new ArgumentException("Invalid Action " + action);
                }
            }
            catch (SystemException ex)
            {
                // Argument, file-not-found and invalid-operation exceptions all derive from
                // SystemException, so the process exit code carries the exception's HResult.
                Console.WriteLine(ex.ToString());
                Environment.ExitCode = ex.HResult;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                // Other exceptions, such as the plain Exception thrown when certificate creation
                // returns nothing, exit with 1.
                Environment.ExitCode = 1;
            }
        }

        /// <summary>
        /// Binds the port to an existing, unexpired certificate found by subject name. Unlike
        /// CreateCertificateAndAddNetShBinding it never generates one. A missing certificate prints
        /// a message and returns without an error exit code.
        /// </summary>
        private static void AddNetShBinding(string certificateName, string commandLineHttpsPort, StoreLocation storeLocation)
        {
            Console.WriteLine("Add netsh bindings");
            var port = ParseServerPortOrDefault(commandLineHttpsPort);
            if (!CertificateGenerator.TryGetValidCertificate(storeLocation, certificateName, out var certificate))
            {
                Console.WriteLine($"Unable to find Certificate {certificateName}, cannot create netsh binding");
                return;
            }

            NetShUtils.AddNetshAcl(port, certificate.Thumbprint);
        }

        /// <summary>
        /// Removes the binding for the port alone, with no certificate lookup; an empty or invalid
        /// port argument targets port 1236.
        /// </summary>
        private static void DeleteNetShBinding(string commandLineHttpsPort)
        {
            Console.WriteLine("Delete netsh bindings");
            var port = ParseServerPortOrDefault(commandLineHttpsPort);
            NetShUtils.RemoveNetshAcl(port);
        }

        /// <summary>
        /// Creates the self-signed certificate in the local machine store, or reuses a valid one,
        /// without touching netsh.
        /// </summary>
        private static void CreateCertificate() => InstallerUtils.GenerateAndInstallCertificate(_defaultCertificateStoreLocation);

        /// <summary>
        /// The config file must exist, or the exception reaches Main. After that, every failure is
        /// printed and swallowed, leaving the exit code at 0. The SecurityCertificate switch is not
        /// consulted here.
        /// </summary>
        private static void UninstallCertificate(string serverPath)
        {
            Console.WriteLine("Uninstall Certificate and Remove netsh bindings");
            var configFile = serverPath + ".config";
            if (!File.Exists(configFile))
            {
                throw new FileNotFoundException("Server config missing", configFile);
            }

            try
            {
                var serverConfigFile = GetServerConfigFile(configFile);
                if (serverConfigFile == null)
                {
                    // This lands in the local catch below, so it is printed rather than setting an
                    // exit code.
                    throw new InvalidOperationException("Failed to parse server config, using command line args. " + configFile);
                }

                var storeLocation = GetCertificateStoreLocation(serverConfigFile);
                // The port comes back as an int and is turned into text so it passes through the
                // same parser as command-line input; being positive, it survives unchanged.
                RemoveCertificateAndRemoveNetShBinding(GetHttpsPort(serverConfigFile).ToString(), storeLocation);
            }
            catch (Exception ex)
            {
                Console.WriteLine("[UninstallCertificate] Error when trying to remove certificate ");
                Console.WriteLine(ex);
            }
        }

        /// <summary>
        /// Removes the netsh binding before the certificate it refers to. Only the self-signed
        /// certificate is removed, whatever name the config holds.
        /// </summary>
        private static void RemoveCertificateAndRemoveNetShBinding(string commandLineHttpsPort, StoreLocation storeLocation)
        {
            var port = ParseServerPortOrDefault(commandLineHttpsPort);
            NetShUtils.RemoveNetshAcl(port);
            InstallerUtils.UninstallCertificate(storeLocation);
        }

        /// <summary>
        /// Same config checks and error handling as UninstallCertificate, but this one honours the
        /// SecurityCertificate switch and adds rather than removes.
        /// </summary>
        private static void InstallCertificate(string serverPath)
        {
            Console.WriteLine("Generate Certificate and Add netsh bindings");
            var configFile = serverPath + ".config";
            if (!File.Exists(configFile))
            {
                throw new FileNotFoundException("Server config missing", configFile);
            }

            try
            {
                var serverConfigFile = GetServerConfigFile(configFile);
                if (serverConfigFile == null)
                {
                    throw new InvalidOperationException("Failed to parse server config, using command line args. " + configFile);
                }
                // Setting SecurityCertificate to Disabled skips both the certificate and the netsh
                // binding.
                if (!SecurityCertificateEnabled(serverConfigFile))
                {
                    Console.WriteLine("Security Certificate currently disabled in config file, no certificate will be created.");
                    return;
                }
                var storeLocation = GetCertificateStoreLocation(serverConfigFile);
                var certificateName = GetCertificateName(serverConfigFile);
                CreateCertificateAndAddNetShBinding(certificateName, GetHttpsPort(serverConfigFile).ToString(), storeLocation);
            }
            catch (Exception ex)
            {
                Console.WriteLine("[InstallCertificate] Error when trying to remove certificate ");
                Console.WriteLine(ex);
            }
        }

        /// <summary>
        /// Only the self-signed name, compared case-insensitively, can cause a certificate to be
        /// generated. Any other name must already match an unexpired certificate in the store;
        /// otherwise nothing is bound and no exception is raised.
        /// </summary>
        private static void CreateCertificateAndAddNetShBinding(string certificateName, string commandLineHttpsPort, StoreLocation storeLocation)
        {
            var port = ParseServerPortOrDefault(commandLineHttpsPort);
            string thumbprint = null;
            if (string.Equals(certificateName, InstallerUtils.CalretecExpertEstimationServerSelfSigned, StringComparison.CurrentCultureIgnoreCase))
            {
                thumbprint = InstallerUtils.GenerateAndInstallCertificate(storeLocation, InstallerUtils.CalretecExpertEstimationServerSelfSigned);
            }
            else
            {
                if (CertificateGenerator.TryGetValidCertificate(storeLocation, certificateName, out var certificate))
                {
                    thumbprint = certificate.Thumbprint;
                }
            }

            if (thumbprint == null)
            {
                Console.WriteLine($"Unable to find Certificate {certificateName}, cannot create netsh acl");
                return;
            }

            NetShUtils.AddNetshAcl(port, thumbprint);
        }

        /// <summary>
        /// Throws before doing anything if the executable is missing. The service is then stopped
        /// and uninstalled first. Certificate cleanup follows only when a readable config enables
        /// it, and a missing or unreadable config ends the action quietly.
        /// </summary>
        private static void ServiceStop(string serverPath)
        {
            ThrowIfServerExeNotFound(serverPath);
            // Failures here, such as a service that is not installed, reach Main and skip the
            // certificate cleanup below.
            InstallerUtils.StopAndUninstallService(ServiceName, serverPath);
            var configFile = serverPath + ".config";
            if (!File.Exists(configFile))
            {
                return;
            }

            try
            {
                var serverConfigFile = GetServerConfigFile(configFile);
                if (serverConfigFile == null)
                {
                    return;
                }
                if (SecurityCertificateEnabled(serverConfigFile))
                {
                    var storeLocation = GetCertificateStoreLocation(serverConfigFile);
                    RemoveCertificateAndRemoveNetShBinding(GetHttpsPort(serverConfigFile).ToString(), storeLocation);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("[ServiceStop] Error when trying to remove certificate ");
                Console.WriteLine(ex);
            }
        }

        /// <summary>
        /// Certificate and binding setup runs before the service is installed and started, and a
        /// failure in it is printed without stopping the service installation. With no config file,
        /// the service is started with no certificate work.
        /// </summary>
        private static void ServiceStart(string serverPath)
        {
            ThrowIfServerExeNotFound(serverPath);
            var configFile = serverPath + ".config";
            if (File.Exists(configFile))
            {
                try
                {
                    var serverConfigFile = GetServerConfigFile(configFile);
                    if (serverConfigFile != null)
                    {
                        if (SecurityCertificateEnabled(serverConfigFile))
                        {
                            var storeLocation = GetCertificateStoreLocation(serverConfigFile);
                            CreateCertificateAndAddNetShBinding(GetCertificateName(serverConfigFile), GetHttpsPort(serverConfigFile).ToString(), storeLocation);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine("[ServiceStart] Error when trying to remove certificate ");
                    Console.WriteLine(ex);
                }
            }

            // Reached whatever happened in the certificate block, unless the executable check
            // threw.
            InstallerUtils.InstallThenStartService(ServiceName, serverPath);
        }

        /// <summary>
        /// Returns null instead of throwing when the file cannot be opened or parsed, so each
        /// caller decides whether that is fatal.
        /// </summary>
        private static Configuration GetServerConfigFile(string configFile)
        {
            try
            {
                return ConfigurationManager.OpenMappedExeConfiguration(new ExeConfigurationFileMap() { ExeConfigFilename = configFile }, ConfigurationUserLevel.None);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error opening server config " + configFile);
                Console.WriteLine(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// A missing key or an unparseable value both count as enabled. Only a value that parses,
        /// case-insensitively, to Disabled disables the certificate.
        /// </summary>
        private static bool SecurityCertificateEnabled(Configuration serverConfigFile)
        {
            var securityCertificateEnabled = serverConfigFile.AppSettings.Settings[SecurityCertificate];
            if (securityCertificateEnabled == null)
            {
                return true;
            }

            if (Enum.TryParse<SecurityCertificateConfiguration>(securityCertificateEnabled.Value, true, out var value))
            {
                return value != SecurityCertificateConfiguration.Disabled;
            }

            return true;
        }

        /// <summary>
        /// Each fallback returns 1236: a missing key, a blank value, or text that is not an
        /// absolute URI.
        /// </summary>
        private static int GetHttpsPort(Configuration serverConfigFile)
        {
            var baseHttpsWebUrl = serverConfigFile.AppSettings.Settings[BaseHttpsWebUrl];
            if (baseHttpsWebUrl == null)
            {
                return DefaultHttpsPort;
            }

            var urlString = baseHttpsWebUrl.Value;
            if (string.IsNullOrWhiteSpace(urlString))
            {
                return DefaultHttpsPort;
            }

            if (!Uri.TryCreate(urlString.Replace("://+", "://localhost"), UriKind.Absolute, out var uri))
            {
                return DefaultHttpsPort;
            }

            if (uri.IsDefaultPort)
            {
                return 443;
            }

            if (uri.Port > 0)
            {
                return uri.Port;
            }

            return DefaultHttpsPort;
        }

        /// <summary>
        /// Accepts only positive integers: "8443" gives 8443, while "", "0", "-1" or "abc" give
        /// 1236.
        /// </summary>
        private static int ParseServerPortOrDefault(string commandLineHttpsPort)
        {
            if (int.TryParse(commandLineHttpsPort, out var result) && result > 0)
            {
                return result;
            }

            return DefaultHttpsPort;
        }

        /// <summary>
        /// Parsing is case-sensitive, so "CurrentUser" selects CurrentUser but "currentuser" falls
        /// back to LocalMachine, as do a missing or blank value.
        /// </summary>
        private static StoreLocation GetCertificateStoreLocation(Configuration serverConfigFile)
        {
            var certificateStore = serverConfigFile.AppSettings.Settings[SecurityCertificateStore];
            if (certificateStore == null)
            {
                return _defaultCertificateStoreLocation;
            }
            var storeString = certificateStore.Value;
            if (string.IsNullOrWhiteSpace(storeString))
            {
                return _defaultCertificateStoreLocation;
            }

            if (Enum.TryParse<StoreLocation>(storeString, out var storeLocation))
            {
                return storeLocation;
            }

            return _defaultCertificateStoreLocation;
        }

        /// <summary>
        /// A missing or blank name selects the self-signed name, which is what lets
        /// InstallCertificate and ServiceStart generate a certificate.
        /// </summary>
        private static string GetCertificateName(Configuration serverConfigFile)
        {
            var certificateName = serverConfigFile.AppSettings.Settings[SecurityCertificateName];
            if (certificateName == null || string.IsNullOrWhiteSpace(certificateName.Value))
            {
                return InstallerUtils.CalretecExpertEstimationServerSelfSigned;
            }
            return certificateName.Value;
        }

        /// <summary>
        /// Only the service actions require the executable; the certificate actions need only its
        /// config file.
        /// </summary>
        private static void ThrowIfServerExeNotFound(string serverPath)
        {
            if (!File.Exists(serverPath))
            {
                throw new FileNotFoundException("Unable to locate Calretec.ExpertEstimation.Server.exe", serverPath);
            }
        }

        private static void ShowExamples()
        {
            Console.WriteLine("Expert Estimation Install Actions Help.");
            Console.WriteLine("Usage Examples");
            Console.WriteLine("Read from current config file:");
            Console.WriteLine("Calretec.ExpertEstimation.InstallActions.exe installcertificate");
            Console.WriteLine("Calretec.ExpertEstimation.InstallActions.exe uninstallcertificate");
            Console.WriteLine("Using command line args:");
            Console.WriteLine("Calretec.ExpertEstimation.InstallActions.exe CreateCertificate");
            // The empty quoted argument fills the server-location position, so the port and
            // certificate name land third and fourth.
            Console.WriteLine("Calretec.ExpertEstimation.InstallActions.exe addnetshbinding \"\" 1236 CalretecExpertEstimationServerSelfSigned");
            Console.WriteLine("Calretec.ExpertEstimation.InstallActions.exe deletenetshbinding \"\" 1236");
        }

        /// <summary>
        /// Lists the actions and ends by waiting for a line on standard input.
        /// </summary>
        private static void PrintHelp()
        {
            Console.WriteLine("Expert Estimation Install Actions Help.");
            Console.WriteLine("Application requires string arguments to function");
            Console.WriteLine("Argument 1: Action Type.");
            Console.WriteLine("Action type can be either:");
            Console.WriteLine("\"ServiceStart\" to install and start the Expert Estimation Server Service.");
            Console.WriteLine("\"ServiceStop\" to stop and remove the Expert Estimation Server Service.");
            Console.WriteLine("\"InstallCertificate\" to create the self signed certificate and add the netsh rules.");
            Console.WriteLine("\"UninstallCertificate\" to remove the self signed certificate and remove the netsh rules.");
            Console.WriteLine("\"CreateCertificate\" to create a self signed certificate in the Local Computer store.");
            Console.WriteLine("\"addnetshbinding\" to add a netsh binding for the specified certificate");
            Console.WriteLine("\"deletenetshbinding\" to delete a netsh binding for the specified port");
            Console.WriteLine("\"showexamples\" to show usage examples");
            Console.WriteLine("Argument 2: (Optional) Server Location");
            Console.WriteLine("This is used to specify the location in which the server executable resides.");
            Console.WriteLine("For further assistance, call Calretec Support on 00 5550 0100");
            Console.WriteLine("Press ENTER to continue.");
            Console.ReadLine();
        }
    }
}
