/*
 * Handles item-value weighting when the valid receiving items' estimated totals sum to a non-zero
 * value. Each receiving item takes a share of the allocating item's resource usage in proportion
 * to its own estimated total. The factor is the allocating item's total allocated percentage times
 * the receiving item's fraction of the allocated direct total. With that percentage at 1, the
 * shares over all receivers add back up to the full usage.
 */
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadAllocations.AllocatesUsageStrategies
{
    public class NonZeroDirectItemsTotalItemValueWeightingAllocatedUsageStrategy : ISpreadAllocationItemAllocatedUsageStrategy
    {
        public bool UseThisStrategy(decimal? allocatedDirectTotal, CostScheduleItemWeighting itemWeighting)
        {
            // The null-or-zero item-value strategy tests the opposite condition on the total,
            // which splits ItemValue weighting between the two strategies.
            return allocatedDirectTotal.IsNotNullOrZero() && itemWeighting == CostScheduleItemWeighting.ItemValue;
        }

        public ResourceUsage GetAllocatedUsage(ISpreadCalculatorContext context, IScheduleItemForSpreadCalculations itemWithAllocation, Dictionary<Guid, IDirectScheduleItemForSpreadCalculations> validAllocatedDcsiById, KeyValuePair<Guid, decimal?> directItemAllocation, IDirectScheduleItemForSpreadCalculations receivingItem, decimal allocatedDirectItemsTotal)
        {
            var compositeResourceUsage = new ResourceUsage();

            var receivingItemEst = receivingItem.EstimatedTotal;
            // Uses the allocating item's total allocated percentage, not the per-receiver value in
            // directItemAllocation, so receivers differ only by their value share.
            var allocationPercent = itemWithAllocation.TotalPercentageAllocated.GetValueOrDefault();

            // Any zero among the three inputs gives an empty usage; testing
            // allocatedDirectItemsTotal first also keeps the division from seeing a zero divisor.
            // For example, a percentage of 1, a receiving estimate of 300 and an allocated total
            // of 1200 give 1 × (300 / 1200) = 0.25.
            var factor3 = allocatedDirectItemsTotal.IsZero() || receivingItemEst.IsZero() || allocationPercent.IsZero()
                              ? new ResourceUsage()
                              : new ResourceUsage(new[]
                                  {
                                      itemWithAllocation.ResourceUsage
                                  },
                                                  allocationPercent * (receivingItemEst / allocatedDirectItemsTotal),
                                                  false);

            // The single factored usage is added into a fresh composite with both further factors
            // at one, leaving the weighting above as the only scaling.
            compositeResourceUsage.AddFactoredQuantities(new[]
                                                      {
                                                          factor3
                                                      },
                                                      DecimalConstants.One,
                                                      DecimalConstants.One,
                                                      false);

            return compositeResourceUsage;
        }
    }
}
