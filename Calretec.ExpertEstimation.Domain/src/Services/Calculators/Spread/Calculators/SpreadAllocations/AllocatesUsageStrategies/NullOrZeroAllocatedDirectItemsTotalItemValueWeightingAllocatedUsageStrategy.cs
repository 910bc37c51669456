/*
 * Handles item-value weighting when the allocated direct items sum to null or zero, so no
 * proportional value share can be taken from estimated totals. The work is delegated to an
 * injected distribution calculator. It receives the SpreadAllocationToZeroValueType setting from
 * the context's spread settings, the allocating item's total percentage and resource usage, every
 * valid allocated direct item and the receiving item's id. It returns that receiver's share of the
 * usage, which is wrapped in a fresh composite usage with unit factors.
 */
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadAllocationDistribution;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadAllocations.AllocatesUsageStrategies
{
    public class NullOrZeroAllocatedDirectItemsTotalItemValueWeightingAllocatedUsageStrategy : ISpreadAllocationItemAllocatedUsageStrategy
    {
        /// <summary>
        /// Injected calculator that produces the receiving item's share in this case; its result is
        /// the only quantity placed in the returned usage.
        /// </summary>
        private readonly ISpreadAllocationsResourceUsageDistributionCalculator _spreadAllocationsResourceUsageDistributionCalculator;

        public NullOrZeroAllocatedDirectItemsTotalItemValueWeightingAllocatedUsageStrategy(ISpreadAllocationsResourceUsageDistributionCalculator spreadAllocationsResourceUsageDistributionCalculator)
        {
            _spreadAllocationsResourceUsageDistributionCalculator = spreadAllocationsResourceUsageDistributionCalculator;
        }

        public bool UseThisStrategy(decimal? allocatedDirectTotal, CostScheduleItemWeighting itemWeighting)
        {
            // Chosen only for ItemValue weighting with a null or zero allocated direct total;
            // EnteredPercentage weighting is selected without looking at the total.
            return allocatedDirectTotal.IsNullOrZero() && itemWeighting == CostScheduleItemWeighting.ItemValue;
        }

        /// <summary>
        /// The share is worked out from the whole set of valid allocated items and the receiving
        /// item's id rather than from allocatedDirectItemsTotal, because that total is zero here
        /// and cannot weight anything.
        /// </summary>
        public ResourceUsage GetAllocatedUsage(ISpreadCalculatorContext context, IScheduleItemForSpreadCalculations itemWithAllocation, Dictionary<Guid, IDirectScheduleItemForSpreadCalculations> validAllocatedDcsiById, KeyValuePair<Guid, decimal?> directItemAllocation, IDirectScheduleItemForSpreadCalculations receivingItem, decimal allocatedDirectItemsTotal)
        {
            var compositeResourceUsage = new ResourceUsage();
            // The distribution result is added with both factors at one, so it passes through
            // without further scaling.
            compositeResourceUsage.AddFactoredQuantities(new[]
                                                      {
                                                          _spreadAllocationsResourceUsageDistributionCalculator.ShareResourceUsageForItemValueAllocations(context.SpreadCalculatorSettings.SpreadAllocationToZeroValueType,
                                                                                                                                                           itemWithAllocation.TotalPercentageAllocated,
                                                                                                                                                           itemWithAllocation.ResourceUsage,
                                                                                                                                                           validAllocatedDcsiById,
                                                                                                                                                           receivingItem.Id)
                                                      },
                                                      DecimalConstants.One,
                                                      DecimalConstants.One,
                                                      false);

            return compositeResourceUsage;
        }
    }
}
