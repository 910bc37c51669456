/*
 * Extends the managed defines sync context base with a cost estimate exposed as an
 * ICostEstimateDomainModel.
 */
using Calretec.ExpertEstimation.Interfaces.CostEstimates;

namespace Calretec.ExpertEstimation.Domain.Services.Update.SpreadsheetValueSync
{
    public interface ISyncCostEstimateDomainModelManagedDefinesContext : ISyncCostEstimateManagedDefinesContextBase
    {
        ICostEstimateDomainModel CostEstimate { get; }
    }
}
