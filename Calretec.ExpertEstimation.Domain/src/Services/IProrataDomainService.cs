/*
 * Declares proration of a cost estimate from an old and a new value. Apply returns an
 * OriginalCostEstimateOfProratedUpdate, while Revert takes a CostEstimateOfProratedUpdate.
 */
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services
{
    public interface IProrataDomainService
    {
        OriginalCostEstimateOfProratedUpdate Apply(decimal oldValue, decimal newValue, ICostEstimate costEstimate);
        void Revert(ICostEstimate costEstimate, CostEstimateOfProratedUpdate exportModel);
    }
}
