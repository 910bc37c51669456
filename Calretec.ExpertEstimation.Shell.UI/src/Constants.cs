/*
 * Holds the shell's fixed settings and derives its file-system locations: shared data under the
 * common application data folder, and per-user data, logs and the shell's versioned folder under
 * the roaming application data folder. The helper methods turn a bare server address into a
 * net.tcp address, and map a client version plus this shell's version to a client folder. Several
 * paths are built once, when the class first initializes, and UserShellDataVersionedPath reads
 * CurrentVersion at that moment.
 */
namespace Calretec.ExpertEstimation.Shell.UI
{
    using System;
    using System.IO;
    using Serilog.Core;
    using Serilog.Events;

    public static class Constants
    {
        public const string DefaultServerLocation = "localhost";
        public const int DefaultServerPort = 5001;
        public const int DefaultServerDiscoveryPort = 45891;

        /// <summary>
        /// Client folders are named by client version and then shell version, so the same client
        /// unpacked by two shell versions gets two separate folders.
        /// </summary>
        private const string ClientFolderFormat = "Client-{0}-{1}";
        public const string DefaultEntryPoint = "Calretec.ExpertEstimation.Client.exe";

        private static readonly string ApplicationDataPath = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Calretec", "Expert Estimation");
        
        private static readonly string ClientLocation = Path.Combine(ApplicationDataPath, "Client");

        private static readonly string UserAppDataPath = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Calretec", "Expert Estimation");
        
        private static readonly string ClientFolderLocationFormat = Path.Combine(ClientLocation, ClientFolderFormat);
        public static readonly string UserShellDataPath = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Calretec", "Expert Estimation Shell");

        public static readonly string UserShellDataVersionedPath = Path.Combine(UserShellDataPath, CurrentVersion);

        public static readonly string UserLogsPath = Path.Combine(UserAppDataPath, "Logs");
        
        public static readonly string GlobalConfigPath = Path.Combine(ApplicationDataPath, "config.xml");

        public const string ClientAppDomainSubFolder = "AppDomain";

        public const string NetTcpBinding = "net.tcp://";

        private static string _currentVersion;
        
        public static string CurrentVersion
        {
            get
            {
                if (string.IsNullOrEmpty(_currentVersion))
                {
                    _currentVersion = typeof(Constants).Assembly.GetName().Version.ToString();
                }

                return _currentVersion;
            }
        }

        public static readonly Version MinSupportedServerVersion = new Version(1, 22, 1, 11747);

        public static readonly LoggingLevelSwitch LogAdjuster = new LoggingLevelSwitch(LogEventLevel.Information);

        public static string GetServerUriWithTransport(string serverUri)
        {
            if (serverUri.StartsWith(NetTcpBinding))
            {
                return serverUri;
            }

            return NetTcpBinding + serverUri;    
        }

        public static string GetClientPath(string clientVersion)
        {
            return string.Format(ClientFolderLocationFormat, clientVersion, CurrentVersion);
        }
        public const string ShellContractBindingRedirect = @"
            <assemblyIdentity name=""Calretec.ExpertEstimation.Shell.Contracts"" publicKeyToken=""c8ec0b11b67266aa"" culture=""neutral"" xmlns=""urn:schemas-microsoft-com:asm.v1"" />
            <bindingRedirect oldVersion=""0.0.0.0-{0}"" newVersion=""{0}"" xmlns=""urn:schemas-microsoft-com:asm.v1"" />";
    }
}
