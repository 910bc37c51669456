/*
 * Serializable per-user settings: the current server, the saved server list and a grid layout
 * blob. The list and the blob default to empty arrays.
 */
using System;

namespace Calretec.ExpertEstimation.Shell.UI.Models
{
    [Serializable]
    public sealed class UserPreferences
    {
        public ServerInfo CurrentServer { get; set; }

        public ServerInfo[] Servers { get; set; } = Array.Empty<ServerInfo>();

        public byte[] GridLayout { get; set; } = Array.Empty<byte>();
    }
}
