/*
 * Builds the combined resource usage that contributing items allocate onto direct cost items. The
 * caller supplies which items to consider and which direct items may receive a spread pool. Each
 * surviving item keeps only allocations whose target is still valid, and their targets' estimated
 * totals are summed. That sum and the item's weighting pick exactly one usage strategy. The
 * strategy yields a usage per allocation, which is folded into a per-item usage and then into one
 * result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.Helpers;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadAllocations.AllocatesUsageStrategies;
using Calretec.ExpertEstimation.Exceptions;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.TotalAllocatedResourceUsage
{
    public class TotalAllocatedResourceUsageCalculator : ITotalAllocatedResourceUsageCalculator
    {
        private readonly IEnumerable<ISpreadAllocationItemAllocatedUsageStrategy>
            _spreadAllocationItemAllocatedUsageStrategy;

        private readonly ISpreadAllocationHelpers _spreadAllocationHelpers;

        public TotalAllocatedResourceUsageCalculator(
            IEnumerable<ISpreadAllocationItemAllocatedUsageStrategy>
                spreadAllocationItemAllocatedUsageStrategy,
            ISpreadAllocationHelpers spreadAllocationHelpers)
        {
            _spreadAllocationItemAllocatedUsageStrategy = spreadAllocationItemAllocatedUsageStrategy;
            _spreadAllocationHelpers = spreadAllocationHelpers;
        }

        public ResourceUsage CalculateTotalAllocatedResourceUsage(
            ISpreadCalculatorContext context,
            Func<ISpreadCalculatorContext, IEnumerable<IScheduleItemForSpreadCalculations>> items,
            Func<IDirectScheduleItemForSpreadCalculations, bool> receivesSpreadPoolPredicate)
        {
            // The set of direct item ids named by any spread group is built once per call and
            // passed to every validity check below.
            var directItemIdsInSpreadGroups = context.SpreadGroups.SelectMany(sg => sg.AssignedDirectCostScheduleIds)
                .Distinct().ToHashSet();

            // Items are kept only if contributing, not excluded from the project, and holding
            // valid allocations according to the helper.
            return new ResourceUsage(
                items(context)
                    .Where(
                        i => i.IsContributingItem && !i.ExcludedFromProject &&
                             _spreadAllocationHelpers.ItemHasValidAllocations(i, context.DirectCostScheduleItemsById,
                                 directItemIdsInSpreadGroups, receivesSpreadPoolPredicate)).ToArray()
                    .Select(
                        item =>
                        {
                            var usages = new ResourceUsage();

                            //Can happen when DIs from an SG are used and excluded on the estimate level
                            var validDirectAllocations = item.DirectCostScheduleAllocations.Where(da =>
                                    _spreadAllocationHelpers.IsValidToBeAllocatedTo(
                                        context.DirectCostScheduleItemsById[da.Key],
                                        directItemIdsInSpreadGroups,
                                        receivesSpreadPoolPredicate))
                                .ToDictionary(i => i.Key, i => i.Value);

                            // Target items of the kept allocations, keyed by id, handed to the
                            // strategy together with each single allocation.
                            var validAllocatedDcsiById = context.DirectCostScheduleItemsById
                                .Where(i => validDirectAllocations.ContainsKey(i.Key))
                                .ToDictionary(k => k.Key, v => v.Value)
                                .ToDictionary(i => i.Key, i => i.Value);

                            // For example, two valid targets estimated at 300 and 700 give 1000,
                            // which is both a selection input and passed to the strategy.
                            var allocatedDirectItemsTotal =
                                validAllocatedDcsiById.Values.Sum(i => i.EstimatedTotal);

                            // No match raises the domain exception below with the total and
                            // weighting; more than one match makes SingleOrDefault throw
                            // InvalidOperationException.
                            var allocatedUsageStrategy =
                                _spreadAllocationItemAllocatedUsageStrategy.SingleOrDefault(a =>
                                    a.UseThisStrategy(allocatedDirectItemsTotal, item.ItemWeighting));

                            if (allocatedUsageStrategy == null)
                            {
                                throw new ExpertEstimationException(
                                    $"Failed to locate suitable Allocation Usage Strategy (Value: {allocatedDirectItemsTotal}, Weighting: {item.ItemWeighting})");
                            }

                            var allocatedUsageParts = validDirectAllocations.Select(
                                alloc =>
                                {
                                    var d = context.DirectCostScheduleItemsById[alloc.Key];

                                    var allocatedUsage =
                                        allocatedUsageStrategy.GetAllocatedUsage(context, item,
                                            validAllocatedDcsiById,
                                            alloc, d, allocatedDirectItemsTotal);

                                    return allocatedUsage;
                                }).ToArray();

                            // The per-allocation usages are added together into this item's usage,
                            // which is then combined across items in the outer constructor call.
                            usages.AddFactoredQuantities(allocatedUsageParts, 1, 1, false);

                            return usages;
                        }).ToArray(), 1, false);
        }
    }
}
