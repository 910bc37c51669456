/*
 * Calculation-stage step that works out specific allocations, first for hidden items and then for
 * overhead items. It calls the same allocation calculator twice, each time with that category's
 * source items, its specific-allocation pool, its general pool and its receiving direct-total
 * pool. The set of item IDs already assigned to spread groups and the array of hidden item IDs are
 * built once and passed to both calls. A lambda reading each item's receive flag tells the
 * calculator which items take part.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadAllocations;
using Calretec.ExpertEstimation.Domain.Enumerations;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Steps
{
    public class SpreadCalculatorCalculateAllocationsStep : CalculateSpreadCalculatorStep
    {
        private readonly ISpreadAllocationCalculator _spreadAllocationCalculator;

        public SpreadCalculatorCalculateAllocationsStep(ISpreadAllocationCalculator spreadAllocationCalculator) =>
            _spreadAllocationCalculator = spreadAllocationCalculator;

        public override void ExecuteStep(ISpreadCalculatorContext context)
        {
            // Flattens every spread group's assigned IDs; an item assigned to two groups appears
            // once, and the hash set gives fast membership checks.
            var spreadGroupItemIds = context.SpreadGroups.SelectMany(sg => sg.AssignedDirectCostScheduleIds).Distinct().ToHashSet();
            // Takes a snapshot of the hidden item IDs as an array, so both calls below get the
            // same set.
            var hiddenItemIds = context.HiddenDirectCostScheduleItemsById.Keys.ToArray();

            // Hidden item pass: the lambda hands over each item's ReceivesHiddenItemSpread flag.
            _spreadAllocationCalculator.CalculateSpecificAllocations(
                context,
                context.HiddenDirectCostScheduleItemsById.Values,
                context.Pools.HiddenItem.SpecificAllocationPool,
                context.Pools.HiddenItem.Pool,
                context.Pools.DirectTotalReceivingSpecificHiddenAllocation,
                spreadGroupItemIds,
                hiddenItemIds,
                (i) => i.ReceivesHiddenItemSpread);

            // Overhead pass: it takes the same two ID sets as the hidden pass, but with overhead
            // sources, overhead pools and the ReceivesOverheadSpread flag.
            _spreadAllocationCalculator.CalculateSpecificAllocations(
                context,
                context.OverheadCostScheduleItemsById.Values,
                context.Pools.Overhead.SpecificAllocationPool,
                context.Pools.Overhead.Pool,
                context.Pools.DirectTotalReceivingSpecificOverheadAllocation,
                spreadGroupItemIds,
                hiddenItemIds,
                (i) => i.ReceivesOverheadSpread);
        }

        /// <summary>
        /// Execute in the base class copies this value into context.CurrentStep before running
        /// ExecuteStep.
        /// </summary>
        public override SpreadCalculatorStep Step => SpreadCalculatorStep.CalculateAllocations;
    }
}
