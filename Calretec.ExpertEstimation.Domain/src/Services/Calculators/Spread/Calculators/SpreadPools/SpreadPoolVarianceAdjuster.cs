/*
 * Spreads an item's rounding variance over its allocated amounts per resource type. When the
 * allocated total is not zero, each allocation category gets a share of the variance in proportion
 * to that category's sum over the allocated total. So does each specifically allocated overhead
 * and hidden-item amount. Within a category, the share is split among resource types and added
 * back into the same dictionary. A category that sums to zero is left unchanged.
 */
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadItemCalculators;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadPools
{
    public class SpreadPoolVarianceAdjuster : ISpreadPoolVarianceAdjuster
    {
        public void ApplyRoundingVariances(ISpreadItemCalculatorContext itemContext)
        {
            // This guard protects the division by the allocated total inside the helper. With a
            // zero total, no variance is applied anywhere.
            if (!itemContext.SpreadResult.AllocatedTotal.IsZero())
            {
                ApplyRoundingVarianceToResourceTypeValues(itemContext.SpreadResult.AllocatedMargin, itemContext.SpreadResult.AllocatedTotal, itemContext.SpreadResult.RoundedTotalVariance);
                ApplyRoundingVarianceToResourceTypeValues(itemContext.SpreadResult.AllocatedOverhead, itemContext.SpreadResult.AllocatedTotal, itemContext.SpreadResult.RoundedTotalVariance);
                ApplyRoundingVarianceToResourceTypeValues(itemContext.SpreadResult.AllocatedHiddenItems, itemContext.SpreadResult.AllocatedTotal, itemContext.SpreadResult.RoundedTotalVariance);
                ApplyRoundingVarianceToResourceTypeValues(itemContext.SpreadResult.AllocatedPostmarginAdjustments, itemContext.SpreadResult.AllocatedTotal, itemContext.SpreadResult.RoundedTotalVariance);
                ApplyRoundingVarianceToResourceTypeValues(itemContext.SpreadResult.AllocatedRiskAndOpportunity, itemContext.SpreadResult.AllocatedTotal, itemContext.SpreadResult.RoundedTotalVariance);
                ApplyRoundingVarianceToResourceTypeValues(itemContext.SpreadResult.AllocatedPremarginAdjustment, itemContext.SpreadResult.AllocatedTotal, itemContext.SpreadResult.RoundedTotalVariance);

                // Each specific overhead allocation is adjusted with the same allocated total and
                // variance as the general categories.
                foreach (var specificallyOverheadAllocatedAmount in itemContext.SpreadResult.SpecificallyAllocatedOverhead)
                {
                    ApplyRoundingVarianceToResourceTypeValues(specificallyOverheadAllocatedAmount.Value, itemContext.SpreadResult.AllocatedTotal, itemContext.SpreadResult.RoundedTotalVariance);
                }

                foreach (var specificallyHiddenItemAllocatedAmount in itemContext.SpreadResult.SpecificallyAllocatedHiddenItems)
                {
                    ApplyRoundingVarianceToResourceTypeValues(specificallyHiddenItemAllocatedAmount.Value, itemContext.SpreadResult.AllocatedTotal, itemContext.SpreadResult.RoundedTotalVariance);
                }
            }
        }

        public void ApplyRoundingVarianceToResourceTypeValues(IDictionary<ResourceType, decimal?> valuesPerResourceType, decimal totalAllocatedValue, decimal roundedTotalVariance)
        {
            // Null values are skipped by the sum, so a category holding only nulls counts as zero.
            decimal totalResourceTypeValue = valuesPerResourceType.Values.Sum() ?? 0.0m;

            // Returning here avoids dividing by a zero category sum when the variance is split
            // among resource types.
            if (totalResourceTypeValue.IsZero())
            {
                return;
            }

            // Example: a category sum of 20 against an allocated total of 100 gives a proportion
            // of 0.2. A variance of 0.05 then gives 0.01 to apply to this category.
            decimal proportion = totalResourceTypeValue / totalAllocatedValue;
            decimal varianceToApply = roundedTotalVariance * proportion;
            // The category's share is split using per-type proportions of the category sum, not of
            // the allocated total.
            var varianceByResourceType = valuesPerResourceType.CalculateResourceTypeProportionsOfTotal(totalResourceTypeValue, true)
                                                              .ApplyFactorToResourceTypeValues(varianceToApply);

            // The method returns nothing, so the result reaches the caller only through this
            // dictionary.
            valuesPerResourceType.AddResourceTypeValue(varianceByResourceType);
        }
    }
}
