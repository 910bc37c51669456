namespace Calretec.ExpertEstimation.Shell.UI.Models
{
    /// <summary>
    /// The server given on the command line. ServerUri carries the transport and the port;
    /// ClientPath is set only when an executable was named.
    /// </summary>
    public sealed class CommandLineServerDetails
    {
        public CommandLineServerDetails(string clientPath, string displayName, string serverUri)
        {
            ClientPath = clientPath;
            DisplayName = displayName;
            ServerUri = serverUri;
        }

        public string ClientPath { get; }

        public string DisplayName { get; }

        public string ServerUri { get; }
    }
}
