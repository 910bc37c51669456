/*
 * Defines two ways to apply rounding variances. One works over a whole item context. The other
 * applies a rounded total variance to a per-ResourceType value map, given the total allocated
 * value.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadItemCalculators;
using Calretec.ExpertEstimation.Enums;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadPools
{
    public interface ISpreadPoolVarianceAdjuster
    {
        void ApplyRoundingVariances(ISpreadItemCalculatorContext itemContext);
        void ApplyRoundingVarianceToResourceTypeValues(IDictionary<ResourceType, decimal?> valuesPerResourceType, decimal totalAllocatedValue, decimal roundedTotalVariance);
    }
}
