using System;

namespace Calretec.ExpertEstimation.Shell.UI.Models
{
    /// <summary>
    /// What the launcher needs to start a client: the client executable, the server's name and uri
    /// with transport, and the project to open, if any. Serializable because it travels in
    /// ServerSelectedEventArgs from the client's application domain.
    /// </summary>
    [Serializable]
    public sealed class SelectedServerDetails
    {
        public SelectedServerDetails(string clientPath, string serverName, string serverUri, Guid? projectId)
        {
            ClientPath = clientPath;
            ServerName = serverName;
            ServerUri = serverUri;
            ProjectId = projectId;
        }

        public string ClientPath { get; }

        public string ServerName { get; }

        public string ServerUri { get; }

        public Guid? ProjectId { get; }
    }
}
