/*
 * Read-only event data holding progress text and a flag for whether the work is complete, both set
 * once in the constructor.
 */
using System;

namespace Calretec.ExpertEstimation.Server.Events
{
    public class ServerProgressEventArgs : EventArgs
    {
        public ServerProgressEventArgs(string progress, bool complete)
        {
            Progress = progress;
            Complete = complete;
        }

        public string Progress { get; }

        public bool Complete { get; }
    }
}
