/*
 * Base for both managed-define sync contexts, storing the values common to every sync run. All
 * properties are set once in the constructor and exposed read-only, so a context describes one
 * sync request and does not change during it.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Services.Update.SpreadsheetValueSync
{
    public abstract class SyncCostEstimateManagedDefinesContextBase : ISyncCostEstimateManagedDefinesContextBase
    {
        protected SyncCostEstimateManagedDefinesContextBase(Guid projectId,
            IEnumerable<string> managedDefineNamesToSync,
            ManagedDefinesArea area,
            ScheduledCalculationType scheduledCalculationType,
            ICollection<string> warnings)
        {
            ProjectId = projectId;
            // The sequence is stored as given, not materialised, so a deferred query is re-run
            // each time it is enumerated.
            ManagedDefinesToSync = managedDefineNamesToSync;
            // Area is kept as the description string produced by ToDescription rather than as the
            // enum value.
            Area = area.ToDescription();
            ScheduledCalculationType = scheduledCalculationType;
            // The caller's collection instance is kept, so warnings added through this context
            // show up in the caller's collection too.
            Warnings = warnings;
        }

        public Guid ProjectId { get; }
        public IEnumerable<string> ManagedDefinesToSync { get; }
        public string Area { get; }
        public ScheduledCalculationType ScheduledCalculationType { get; }
        public ICollection<string> Warnings { get; }
    }
}
