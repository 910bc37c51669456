/*
 * Holds the inputs for syncing managed defines against a cost estimate domain model. The project
 * id, define names, area, calculation type and warnings go to the base context, and only the
 * domain-model cost estimate is kept here, as a read-only property.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces.CostEstimates;

namespace Calretec.ExpertEstimation.Domain.Services.Update.SpreadsheetValueSync
{
    public class SyncCostEstimateDomainModelManagedDefinesContext :  SyncCostEstimateManagedDefinesContextBase, ISyncCostEstimateDomainModelManagedDefinesContext 
    {
        public SyncCostEstimateDomainModelManagedDefinesContext(Guid projectId,
            ICostEstimateDomainModel costEstimate,
            IEnumerable<string> managedDefineNamesToSync,
            ManagedDefinesArea area,
            ScheduledCalculationType scheduledCalculationType,
            ICollection<string> warnings) : 
            base(projectId, managedDefineNamesToSync, area, scheduledCalculationType, warnings)
        {
            CostEstimate = costEstimate;
        }
        public ICostEstimateDomainModel CostEstimate { get; }
    }
}
