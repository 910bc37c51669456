/*
 * Holds the inputs for syncing managed defines against an updatable cost estimate. The shared
 * project, define names, area, calculation type and warnings go to the base context, and this type
 * adds only the updatable cost estimate, set once in the constructor and read-only afterwards.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Update.SpreadsheetValueSync
{
    public class SyncCostEstimateManagedDefinesContext :
        SyncCostEstimateManagedDefinesContextBase, ISyncCostEstimateManagedDefinesContext
    {
        public SyncCostEstimateManagedDefinesContext(Guid projectId,
            IUpdatableCostEstimate costEstimate,
            IEnumerable<string> managedDefineNamesToSync,
            ManagedDefinesArea area,
            ScheduledCalculationType scheduledCalculationType,
            ICollection<string> warnings) :
            base(projectId, managedDefineNamesToSync, area, scheduledCalculationType, warnings)
        {
            CostEstimate = costEstimate;
        }
        public IUpdatableCostEstimate CostEstimate { get; }
    }
}
