/*
 * Calculates one base resource within a resource schedule context. It receives a base resource
 * result and returns one of the same type, possibly the same instance.
 */
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Resource
{
    public interface IBaseResourceCalculator
    {
        BaseResourceCalculationResult CalculateBaseResource(
            IResourceScheduleCalculationContext context,
            IBaseResource baseResource,
            BaseResourceCalculationResult baseResourceResult);
    }
}
