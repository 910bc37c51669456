namespace Calretec.ExpertEstimation.Shell.Contracts
{
    using System;

    /// <summary>
    /// The server the client connects to: its display name and its uri with transport.
    /// </summary>
    [Serializable]
    public sealed class ServerDetails
    {
        public ServerDetails(string name, string uri)
        {
            Name = name;
            Uri = uri;
        }

        public string Name { get; }

        public string Uri { get; }
    }
}
