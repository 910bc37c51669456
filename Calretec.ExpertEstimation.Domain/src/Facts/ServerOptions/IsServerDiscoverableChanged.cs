/*
 * Sealed, get-only fact for the server's discoverability settings. It carries the on/off flag, the
 * advertised name and an optional port.
 */
namespace Calretec.ExpertEstimation.Domain.Facts.ServerOptions
{
    public sealed class IsServerDiscoverableChanged : IFact
    {
        public IsServerDiscoverableChanged(bool isServerDiscoverable, string serverDiscoverableName, int? serverDiscoverablePort)
        {
            IsServerDiscoverable = isServerDiscoverable;
            ServerDiscoverableName = serverDiscoverableName;
            ServerDiscoverablePort = serverDiscoverablePort;
        }

        public bool IsServerDiscoverable { get; }
        public string ServerDiscoverableName { get; }
        /// <summary>
        /// A null port is stored as given. The constructor does not check whether the name and port
        /// agree with the flag.
        /// </summary>
        public int? ServerDiscoverablePort { get; }
    }
}
