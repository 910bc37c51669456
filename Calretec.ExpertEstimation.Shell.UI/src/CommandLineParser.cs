namespace Calretec.ExpertEstimation.Shell.UI
{
    using System;
    using Calretec.ExpertEstimation.Shell.UI.Models;
    using Serilog;

    /// <summary>
    /// Turns the /Executable /Uri /Port /DisplayName switches, as written by desktop shortcuts, into
    /// the server to connect to.
    /// </summary>
    public static class CommandLineParser
    {
        /// <summary>
        /// Returns null when no server uri was given or the port is not a valid port number, so
        /// the shell falls back to the server selection dialog. A missing port means the default
        /// server port, unless the uri already carries one; a missing display name means the host.
        /// </summary>
        public static CommandLineServerDetails GetServerDetails(string executable, string uri, string port, string displayName)
        {
            if (string.IsNullOrWhiteSpace(uri))
            {
                return null;
            }

            var host = uri.Trim();
            if (host.StartsWith(Constants.NetTcpBinding, StringComparison.OrdinalIgnoreCase))
            {
                host = host.Substring(Constants.NetTcpBinding.Length);
            }

            host = host.TrimEnd('/');
            var portSeparator = host.LastIndexOf(':');
            if (string.IsNullOrWhiteSpace(port) && portSeparator > 0)
            {
                port = host.Substring(portSeparator + 1);
                host = host.Substring(0, portSeparator);
            }

            if (string.IsNullOrWhiteSpace(port))
            {
                port = Constants.DefaultServerPort.ToString();
            }

            if (!int.TryParse(port.Trim(), out var portNumber) || portNumber <= 0 || portNumber > 65535)
            {
                Log.Warning("[CommandLineParser] Ignoring server {Uri}: port {Port} is not valid.", uri, port);
                return null;
            }

            var serverUri = Constants.GetServerUriWithTransport(host + ":" + portNumber);
            var name = string.IsNullOrWhiteSpace(displayName) ? host : displayName.Trim();
            var clientPath = string.IsNullOrWhiteSpace(executable) ? null : executable.Trim();

            return new CommandLineServerDetails(clientPath, name, serverUri);
        }
    }
}
