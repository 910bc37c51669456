/*
 * Calculates a group resource; an existing result and a custom last modified date are optional and
 * default to null.
 */
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Resource
{
    public interface IGroupResourceCalculator
    {
        IGroupResourceCalculationResult CalculateGroupResource(IGroupResource resource, IResourceScheduleCalculationContext resourceScheduleCalculationContext, IGroupResourceCalculationResult existingResult = null, System.DateTimeOffset? customLastModifiedDate = null);

    }
}
