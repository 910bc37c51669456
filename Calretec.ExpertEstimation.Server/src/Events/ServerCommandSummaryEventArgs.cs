/*
 * Read-only event data that summarizes a server command: a message, a total count and a failed
 * count, all fixed by the constructor.
 */
using System;

namespace Calretec.ExpertEstimation.Server.Events
{
    public class ServerCommandSummaryEventArgs : EventArgs
    {
        public ServerCommandSummaryEventArgs(string message, int totalCount, int failedCount)
        {
            Message = message;
            TotalCount = totalCount;
            FailedCount = failedCount;
        }

        public string Message { get; }

        public int TotalCount { get; }

        public int FailedCount { get; }
    }
}
