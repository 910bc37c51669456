using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Shell.UI.Wcf
{
    /// <summary>
    /// The JSON that the server's heartbeat service answers. Checksums are the MD5 bytes of each
    /// client file, carried as ISO-8859-1 (Latin-1) strings, one character per byte.
    /// </summary>
    public sealed class HeartbeatResponse
    {
        public string OnlineStatus { get; set; }

        public string ServerVersion { get; set; }

        public string ClientVersion { get; set; }

        public string ApiPort { get; set; }

        public string ClientZipCheckSum { get; set; }

        public Dictionary<string, string> ClientFileCheckSumsByFileName { get; set; }

        public string ClientDownloadUrl { get; set; }

        public Dictionary<string, string> AdditionalDetails { get; set; }
    }
}
