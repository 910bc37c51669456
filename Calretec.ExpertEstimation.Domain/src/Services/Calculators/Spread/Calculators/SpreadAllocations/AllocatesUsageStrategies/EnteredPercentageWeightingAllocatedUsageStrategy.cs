/*
 * Handles allocations weighted by an entered percentage. Each receiving item's share of the
 * allocating item's resource usage is scaled only by the percentage entered against that receiving
 * item in the allocation pair. The estimated totals of the receiving items play no part.
 */
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadAllocations.AllocatesUsageStrategies
{
    public class EnteredPercentageWeightingAllocatedUsageStrategy : ISpreadAllocationItemAllocatedUsageStrategy
    {
        public bool UseThisStrategy(decimal? allocatedDirectTotal,
                                    CostScheduleItemWeighting itemWeighting)
        {
            // Selection ignores allocatedDirectTotal, so this strategy applies even when the
            // receiving items' estimated totals sum to zero.
            return itemWeighting == CostScheduleItemWeighting.EnteredPercentage;
        }

        public ResourceUsage GetAllocatedUsage(ISpreadCalculatorContext context,
                                               IScheduleItemForSpreadCalculations itemWithAllocation,
                                               Dictionary<Guid, IDirectScheduleItemForSpreadCalculations> validAllocatedDcsiById,
                                               KeyValuePair<Guid, decimal?> directItemAllocation,
                                               IDirectScheduleItemForSpreadCalculations receivingItem,
                                               decimal allocatedDirectItemsTotal)
        {
            var compositeResourceUsage = new ResourceUsage();

            // A null percentage for this pair becomes zero.
            var allocationPercent = directItemAllocation.Value.GetValueOrDefault();
            // A zero percentage gives an empty usage. Any other value builds a usage from the
            // allocating item's usage with allocationPercent as its factor, as passed without
            // rescaling, so different receivers of the same item can get different shares.
            var factor3 = allocationPercent.IsZero() ? new ResourceUsage() : new ResourceUsage(
                new[]
                {
                    itemWithAllocation.ResourceUsage
                },
                allocationPercent,
                false);

            // The factored usage is added into a fresh composite with both further factors at one,
            // so the percentage above is the only scaling applied.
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
