/*
 * Base for import and export steps, giving each step a name, an order, an archive folder and two
 * events. DoOnServerProgress and DoOnServerCommandSummary each write a Serilog entry and then
 * raise the matching event. The events are raised with ?., so a step with no subscribers only
 * logs.
 */
using System;
using Calretec.ExpertEstimation.Server.Events;
using Serilog;

namespace Calretec.ExpertEstimation.Server.Infrastructure.ImportExportActions
{
    public abstract class UpgradeActionBase : IImportExportAction
    {
        public abstract string Name { get; }

        public abstract int Order { get; }

        public event EventHandler<ServerProgressEventArgs> ServerProgress;

        public event EventHandler<ServerCommandSummaryEventArgs> ServerCommandSummary;

        protected string ArchiveFolder { get; set; }

        protected void OnServerProgress(ServerProgressEventArgs e)
        {
            ServerProgress?.Invoke(this, e);
        }
        
        protected void DoOnServerProgress(string progressDescription, bool complete = false)
        {
            Log.Information(progressDescription);
            var e = new ServerProgressEventArgs(progressDescription, complete);
            OnServerProgress(e);
        }
        protected void OnServerCommandSummary(ServerCommandSummaryEventArgs e)
        {
            ServerCommandSummary?.Invoke(this, e);
        }

        protected void DoOnServerCommandSummary(string message, int totalCount, int failedCount)
        {
            // A summary with any failures is logged at Error level, otherwise at Information; the
            // event is raised in both cases.
            if (failedCount == 0)
                Log.Information(message);
            else
                Log.Error(message);
            var e = new ServerCommandSummaryEventArgs(message, totalCount, failedCount);
            OnServerCommandSummary(e);
        }
    }
}
