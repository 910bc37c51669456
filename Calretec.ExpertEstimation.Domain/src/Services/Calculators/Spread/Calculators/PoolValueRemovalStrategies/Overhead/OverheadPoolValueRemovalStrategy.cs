using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadItemCalculators;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.PoolValueRemovalStrategies.Overhead
{
    /// <summary>
    /// Defines overhead pool value removal strategy.
    /// </summary>
    public class OverheadPoolValueRemovalStrategy : IPoolValueRemovalStrategy
    {
        /// <summary>
        /// Executes this strategy.
        /// </summary>
        /// <param name="itemContext">The currently active item context.</param>
        /// <param name="context">The currently active calculator context.</param>
        public void Execute(ISpreadItemCalculatorContext itemContext, ISpreadCalculatorContext context)
        {
            // The general overhead share and the specific overhead allocations are both taken from
            // the same pool, so neither amount stays behind to be spread a second time.
            context.Pools.Overhead.Pool.RemoveResourceTypeValueFromPool(itemContext.SpreadResult.AllocatedOverhead);
            // The specific allocations are held per allocation; they are combined into one set of
            // resource type totals first so a single removal covers all of them.
            context.Pools.Overhead.Pool.RemoveResourceTypeValueFromPool(itemContext.SpreadResult.SpecificallyAllocatedOverhead.Values.CombineResourceTypeTotalCollections());
        }
    }

    /// <summary>
    /// Defines overhead specific allocations not receiving hidden items pool value removal strategy.
    /// </summary>
    public class OverheadSpecificAllocationsNotReceivingHiddenItemsPoolValueRemovalStrategy : IPoolValueRemovalStrategy
    {
        /// <summary>
        /// Executes this strategy.
        /// </summary>
        /// <param name="itemContext">The currently active item context.</param>
        /// <param name="context">The currently active calculator context.</param>
        public void Execute(ISpreadItemCalculatorContext itemContext, ISpreadCalculatorContext context)
        {
            // The ContainsKey check skips items that have no specific overhead allocation, so the
            // indexer on the next line cannot throw for a missing key.
            if (!(itemContext.SpreadItem.ReceivesHiddenItemSpread) && context.Pools.Overhead.SpecificAllocationPool.AllocatedResourceTypeTotalsByAllocationId.ContainsKey(itemContext.SpreadItem.Id))
            {
                // The item takes no hidden item spread, so its specific overhead allocation is
                // removed from the base that hidden items are spread over.
                context.Pools.Overhead.SpecificAllocationPool.SpecificAllocationsExcludedFromHiddenItemSpread.RemoveResourceTypeValueFromPool(context.Pools.Overhead.SpecificAllocationPool.AllocatedResourceTypeTotalsByAllocationId[itemContext.SpreadItem.Id]);
            }
        }
    }

    /// <summary>
    /// Defines overhead specific allocations not receiving margin items pool value removal strategy.
    /// </summary>
    public class OverheadSpecificAllocationsNotReceivingMarginItemsPoolValueRemovalStrategy : IPoolValueRemovalStrategy
    {
        /// <summary>
        /// Executes this strategy.
        /// </summary>
        /// <param name="itemContext">The currently active item context.</param>
        /// <param name="context">The currently active calculator context.</param>
        public void Execute(ISpreadItemCalculatorContext itemContext, ISpreadCalculatorContext context)
        {
            // Runs only for items excluded from margin spread that hold a specific overhead
            // allocation; every other item leaves the excluded total unchanged.
            if (!(itemContext.SpreadItem.ReceivesMarginSpread) && context.Pools.Overhead.SpecificAllocationPool.AllocatedResourceTypeTotalsByAllocationId.ContainsKey(itemContext.SpreadItem.Id))
            {
                // Removes this item's specific overhead allocation from the total excluded from
                // margin spread, keeping that total in step with the items not yet processed.
                context.Pools.Overhead.SpecificAllocationPool.SpecificAllocationsExcludedFromMarginSpread.RemoveResourceTypeValueFromPool(context.Pools.Overhead.SpecificAllocationPool.AllocatedResourceTypeTotalsByAllocationId[itemContext.SpreadItem.Id]);
            }
        }
    }

    /// <summary>
    /// Defines overhead specific allocations not receiving overhead items pool value removal strategy.
    /// </summary>
    public class OverheadSpecificAllocationsNotReceivingOverheadItemsPoolValueRemovalStrategy : IPoolValueRemovalStrategy
    {
        /// <summary>
        /// Executes this strategy.
        /// </summary>
        /// <param name="itemContext">The currently active item context.</param>
        /// <param name="context">The currently active calculator context.</param>
        public void Execute(ISpreadItemCalculatorContext itemContext, ISpreadCalculatorContext context)
        {
            // Runs only for items excluded from overhead spread that hold a specific overhead
            // allocation.
            if (!(itemContext.SpreadItem.ReceivesOverheadSpread) && context.Pools.Overhead.SpecificAllocationPool.AllocatedResourceTypeTotalsByAllocationId.ContainsKey(itemContext.SpreadItem.Id))
            {
                // The item's specific overhead allocation is removed from the total excluded from
                // overhead spread.
                context.Pools.Overhead.SpecificAllocationPool.SpecificAllocationsExcludedFromOverheadSpread.RemoveResourceTypeValueFromPool(context.Pools.Overhead.SpecificAllocationPool.AllocatedResourceTypeTotalsByAllocationId[itemContext.SpreadItem.Id]);
            }
        }
    }
    
    /// <summary>
    /// Defines overhead specific allocations not receiving postadjustment items pool value removal strategy.
    /// </summary>
    public class OverheadSpecificAllocationsNotReceivingPostadjustmentItemsPoolValueRemovalStrategy : IPoolValueRemovalStrategy
    {
        /// <summary>
        /// Executes this strategy.
        /// </summary>
        /// <param name="itemContext">The currently active item context.</param>
        /// <param name="context">The currently active calculator context.</param>
        public void Execute(ISpreadItemCalculatorContext itemContext, ISpreadCalculatorContext context)
        {
            // Runs only for items excluded from post-adjustment spread that hold a specific
            // overhead allocation.
            if (!(itemContext.SpreadItem.ReceivesPostAdjustmentSpread) && context.Pools.Overhead.SpecificAllocationPool.AllocatedResourceTypeTotalsByAllocationId.ContainsKey(itemContext.SpreadItem.Id))
            {
                // Removes the item's specific overhead allocation from the total excluded from
                // post-adjustment spread.
                context.Pools.Overhead.SpecificAllocationPool.SpecificAllocationsExcludedFromPostAdjustmentSpread.RemoveResourceTypeValueFromPool(context.Pools.Overhead.SpecificAllocationPool.AllocatedResourceTypeTotalsByAllocationId[itemContext.SpreadItem.Id]);
            }
        }
    }
    
    /// <summary>
    /// Defines overhead specific allocations not receiving preadjustment items pool value removal strategy.
    /// </summary>
    public class OverheadSpecificAllocationsNotReceivingPreadjustmentItemsPoolValueRemovalStrategy : IPoolValueRemovalStrategy
    {
        /// <summary>
        /// Executes this strategy.
        /// </summary>
        /// <param name="itemContext">The currently active item context.</param>
        /// <param name="context">The currently active calculator context.</param>
        public void Execute(ISpreadItemCalculatorContext itemContext, ISpreadCalculatorContext context)
        {
            // Runs only for items excluded from pre-adjustment spread that hold a specific
            // overhead allocation.
            if (!(itemContext.SpreadItem.ReceivesPreAdjustmentSpread) && context.Pools.Overhead.SpecificAllocationPool.AllocatedResourceTypeTotalsByAllocationId.ContainsKey(itemContext.SpreadItem.Id))
            {
                // Removes the item's specific overhead allocation from the total excluded from
                // pre-adjustment spread.
                context.Pools.Overhead.SpecificAllocationPool.SpecificAllocationsExcludedFromPreAdjustmentSpread.RemoveResourceTypeValueFromPool(context.Pools.Overhead.SpecificAllocationPool.AllocatedResourceTypeTotalsByAllocationId[itemContext.SpreadItem.Id]);
            }
        }
    }

    /// <summary>
    /// Defines overhead specific allocations not receiving risk and opportunities items pool value removal strategy.
    /// </summary>
    public class OverheadSpecificAllocationsNotReceivingRiskOpportunityItemsPoolValueRemovalStrategy : IPoolValueRemovalStrategy
    {
        /// <summary>
        /// Executes this strategy.
        /// </summary>
        /// <param name="itemContext">The currently active item context.</param>
        /// <param name="context">The currently active calculator context.</param>
        public void Execute(ISpreadItemCalculatorContext itemContext, ISpreadCalculatorContext context)
        {
            // Runs only for items excluded from risk and opportunities spread that hold a specific
            // overhead allocation.
            if (!(itemContext.SpreadItem.ReceivesRiskAndOpportunitiesSpread) && context.Pools.Overhead.SpecificAllocationPool.AllocatedResourceTypeTotalsByAllocationId.ContainsKey(itemContext.SpreadItem.Id))
            {
                // Removes the item's specific overhead allocation from the total excluded from
                // risk and opportunities spread.
                context.Pools.Overhead.SpecificAllocationPool.SpecificAllocationsExcludedFromRiskAndOpportunitiesSpread.RemoveResourceTypeValueFromPool(context.Pools.Overhead.SpecificAllocationPool.AllocatedResourceTypeTotalsByAllocationId[itemContext.SpreadItem.Id]);
            }
        }
    }
}
