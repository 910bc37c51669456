/*
 * Carries a SelectedServerDetails value, set once in the constructor, as the payload of a
 * server-selection event.
 */
using System;

namespace Calretec.ExpertEstimation.Shell.UI.Models
{
    [Serializable]
    public sealed class ServerSelectedEventArgs
    {
        public ServerSelectedEventArgs(SelectedServerDetails selectedServer)
        {
            SelectedServer = selectedServer;
        }

        public SelectedServerDetails SelectedServer { get; }
    }
}
