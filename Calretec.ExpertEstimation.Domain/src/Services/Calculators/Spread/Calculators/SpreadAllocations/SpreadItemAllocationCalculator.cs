/*
 * Calculates how one allocating item's resource usage is split across the direct items it
 * allocates to, and records each share in the shared allocations pool. It first keeps only the
 * targets that pass the validity check and sums their estimated totals. It then picks the single
 * strategy whose selection test matches that sum and the item's weighting. For each valid target,
 * the strategy returns a usage share. Base totals, escalation totals, margin totals with sell
 * rates, units and carbon factors are derived from that share through the context's resource usage
 * calculator and recorded against the allocating and receiving ids. Base and margin totals also go
 * to the exclusion pool of every spread type the receiver does not take.
 */
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.Helpers;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadAllocations.AllocatesUsageStrategies;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadAllocations
{
    public class SpreadItemAllocationCalculator : ISpreadItemAllocationCalculator
    {
        /// <summary>
        /// Every registered strategy is tested for each item, and exactly one must match.
        /// SingleOrDefault below throws InvalidOperationException when several match and gives null
        /// when none does.
        /// </summary>
        private readonly IEnumerable<ISpreadAllocationItemAllocatedUsageStrategy> _allocatedUsageStrategies;
        private readonly ISpreadAllocationHelpers _spreadAllocationHelpers;

        public SpreadItemAllocationCalculator(IEnumerable<ISpreadAllocationItemAllocatedUsageStrategy> allocatedUsageStrategies,
                                              ISpreadAllocationHelpers spreadAllocationHelpers)
        {
            _allocatedUsageStrategies = allocatedUsageStrategies;
            _spreadAllocationHelpers = spreadAllocationHelpers;
        }

        /// <summary>
        /// Strategy selection happens before the loop, so a failed selection throws before any
        /// share of this item is recorded.
        /// </summary>
        public void CalculateItem(ISpreadCalculatorContext context,
                                  ISpreadAllocationCalculatorContext itemContext,
                                  IScheduleItemForSpreadCalculations itemWithAllocation)
        {
            // Each allocation key is looked up with the indexer, which throws KeyNotFoundException
            // for a key that is not a known direct item. The resulting dictionary keeps each valid
            // target's allocated value, which the entered-percentage strategy uses as its factor.
            var validDirectAllocations = itemWithAllocation.DirectCostScheduleAllocations
                                                           .Where(da => _spreadAllocationHelpers.IsValidToBeAllocatedTo(context.DirectCostScheduleItemsById[da.Key],
                                                                                                                        itemContext.DirectItemIdsInSpreadGroups,
                                                                                                                        itemContext.ReceivesSpreadPool))
                                                           .ToDictionary(i => i.Key, i => i.Value);

            // Gathers the valid targets' direct items, which strategies read as a set, for example
            // to spread across all of them when their total is zero.
            var validAllocatedDcsiById = context.DirectCostScheduleItemsById
                                                .Where(i => validDirectAllocations.ContainsKey(i.Key))
                                                .ToDictionary(k => k.Key, v => v.Value);

            // For example, targets estimated at 300 and 900 give 1200, which selects the non-zero
            // item-value strategy under ItemValue weighting. With no valid targets, the sum is
            // zero.
            var allocatedDirectItemsTotal = validAllocatedDcsiById.Values.Sum(i => i.EstimatedTotal);
            var allocatedUsageStrategy = _allocatedUsageStrategies.SingleOrDefault(a => a.UseThisStrategy(allocatedDirectItemsTotal, itemWithAllocation.ItemWeighting));

            // A missing strategy is treated as a calculation error, and the message carries the
            // total and the weighting for diagnosis.
            if (allocatedUsageStrategy == null)
            {
                throw new ExpertEstimationException($"Failed to locate suitable Allocation Usage Strategy (Value: {allocatedDirectItemsTotal}, Weighting: {itemWithAllocation.ItemWeighting})");
            }

            // Each target gets its own share from the same strategy and the same total.
            foreach (var directItemAllocation in validDirectAllocations)
            {
                var receivingItem = context.DirectCostScheduleItemsById[directItemAllocation.Key];
                var allocatedUsage = allocatedUsageStrategy.GetAllocatedUsage(context,
                                                                              itemWithAllocation,
                                                                              validAllocatedDcsiById,
                                                                              directItemAllocation,
                                                                              receivingItem,
                                                                              allocatedDirectItemsTotal);

                var resTypeTotalsToAllocate = context.ResourceUsageCalculator.GetBaseResourceTypeDirectTotals(allocatedUsage);
                // Escalation follows the base in proportion. For each non-group resource type, the
                // allocated escalation is the allocated base divided by the item base excluding
                // escalation, times the item escalation. For example, allocating 250 of a 1000
                // base with 80 escalation gives 250 / 1000 × 80 = 20. A null or zero item base
                // yields zero, which avoids dividing by zero.
                var resTypeGroupTotalsToAllocate = CommonConstants.NonGroupResourceTypes.ToDictionary(i => i,
                                                                                                      i =>
                                                                                                      {
                                                                                                          if (itemWithAllocation.ResourceTypeTotalsExcludingEscalation.GetValueOrDefault(i).IsNullOrZero())
                                                                                                          {
                                                                                                              return decimal.Zero;
                                                                                                          }

                                                                                                          return resTypeTotalsToAllocate.GetValueOrDefault(i) /
                                                                                                                 itemWithAllocation.ResourceTypeTotalsExcludingEscalation.GetValueOrDefault(i) *
                                                                                                                 itemWithAllocation.EscalationResourceTypeTotals.GetValueOrDefault(i);
                                                                                                      });

                // Margin totals are priced with the sell rate type taken from the spread settings.
                var resTypeMarginTotalsToAllocate = context.ResourceUsageCalculator.GetBaseResourceTypeMarginTotalsWithSellRates(allocatedUsage, context.SpreadCalculatorSettings.CalculateResourceSellRateType);
                var unitsPerResourceType = context.ResourceUsageCalculator.UnitsPerResourceType(allocatedUsage);
                var carbonFactorsPerResourceType = context.ResourceUsageCalculator.CarbonFactorsPerResourceType(allocatedUsage);

                // Base, escalation and margin totals are all recorded under the same allocating
                // and receiving item ids, followed by units and carbon factors.
                itemContext.AllocationsPool.AddItemResourceTypeTotals(itemWithAllocation.Id, receivingItem.Id, resTypeTotalsToAllocate);
                itemContext.AllocationsPool.AddItemResourceTypeTotals(itemWithAllocation.Id, receivingItem.Id, resTypeGroupTotalsToAllocate);
                itemContext.AllocationsPool.AddItemResourceTypeTotals(itemWithAllocation.Id, receivingItem.Id, resTypeMarginTotalsToAllocate);
                itemContext.AllocationsPool.AddItemUnitTotalsByResourceType(itemWithAllocation.Id, receivingItem.Id, unitsPerResourceType);
                itemContext.AllocationsPool.AddItemCarbonFactorTotalsByResourceType(itemWithAllocation.Id, receivingItem.Id, carbonFactorsPerResourceType);

                // For each spread type the receiver does not take, its base and margin shares are
                // added to that type's exclusion pool; escalation, units and carbon factors are
                // not added to any exclusion pool.
                if (!receivingItem.ReceivesHiddenItemSpread)
                {
                    itemContext.AllocationsPool.SpecificAllocationsExcludedFromHiddenItemSpread.AddResourceTypeValueToPool(resTypeTotalsToAllocate);
                    itemContext.AllocationsPool.SpecificAllocationsExcludedFromHiddenItemSpread.AddResourceTypeValueToPool(resTypeMarginTotalsToAllocate);
                }

                if (!receivingItem.ReceivesMarginSpread)
                {
                    itemContext.AllocationsPool.SpecificAllocationsExcludedFromMarginSpread.AddResourceTypeValueToPool(resTypeTotalsToAllocate);
                    itemContext.AllocationsPool.SpecificAllocationsExcludedFromMarginSpread.AddResourceTypeValueToPool(resTypeMarginTotalsToAllocate);
                }

                if (!receivingItem.ReceivesOverheadSpread)
                {
                    itemContext.AllocationsPool.SpecificAllocationsExcludedFromOverheadSpread.AddResourceTypeValueToPool(resTypeTotalsToAllocate);
                    itemContext.AllocationsPool.SpecificAllocationsExcludedFromOverheadSpread.AddResourceTypeValueToPool(resTypeMarginTotalsToAllocate);
                }

                if (!receivingItem.ReceivesPostAdjustmentSpread)
                {
                    itemContext.AllocationsPool.SpecificAllocationsExcludedFromPostAdjustmentSpread.AddResourceTypeValueToPool(resTypeTotalsToAllocate);
                    itemContext.AllocationsPool.SpecificAllocationsExcludedFromPostAdjustmentSpread.AddResourceTypeValueToPool(resTypeMarginTotalsToAllocate);
                }

                if (!receivingItem.ReceivesPreAdjustmentSpread)
                {
                    itemContext.AllocationsPool.SpecificAllocationsExcludedFromPreAdjustmentSpread.AddResourceTypeValueToPool(resTypeTotalsToAllocate);
                    itemContext.AllocationsPool.SpecificAllocationsExcludedFromPreAdjustmentSpread.AddResourceTypeValueToPool(resTypeMarginTotalsToAllocate);
                }

                // Risk and opportunities is the last of the six spread types checked, and each
                // check is independent, so one share can land in several exclusion pools.
                if (!receivingItem.ReceivesRiskAndOpportunitiesSpread)
                {
                    itemContext.AllocationsPool.SpecificAllocationsExcludedFromRiskAndOpportunitiesSpread.AddResourceTypeValueToPool(resTypeTotalsToAllocate);
                    itemContext.AllocationsPool.SpecificAllocationsExcludedFromRiskAndOpportunitiesSpread.AddResourceTypeValueToPool(resTypeMarginTotalsToAllocate);
                }
            }
        }
    }
}
