/*
 * Extends the managed defines sync context base with a cost estimate exposed as an
 * IUpdatableCostEstimate.
 */
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Update.SpreadsheetValueSync
{
    public interface ISyncCostEstimateManagedDefinesContext : ISyncCostEstimateManagedDefinesContextBase
    {
        IUpdatableCostEstimate CostEstimate { get; }
    }
}
