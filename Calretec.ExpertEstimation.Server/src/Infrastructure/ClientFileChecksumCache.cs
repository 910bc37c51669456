/*
 * Holds, process-wide, the checksums of the client zip and of its files; both start empty until
 * UpdateCache replaces them.
 */
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Server.Infrastructure
{
    public static class ClientFileChecksumCache
    {
        public static Dictionary<string, string> FileChecksumDictionary { get; private set; }
            = new Dictionary<string, string>();

        public static string ClientZipCheckSum { get; private set; } = string.Empty;

        public static void UpdateCache(Dictionary<string, string> fileChecksums, string clientZipCheckSum)
        {
            // Stores the caller's dictionary itself, not a copy.
            FileChecksumDictionary = fileChecksums;
            ClientZipCheckSum = clientZipCheckSum;
        }

    }
}
