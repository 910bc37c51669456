using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadItemCalculators;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.PoolValueRemovalStrategies.Hidden
{
    /// <summary>
    /// Defines hidden item pool value removal strategy.
    /// </summary>
    public class HiddenItemPoolValueRemovalStrategy : IPoolValueRemovalStrategy
    {
        /// <summary>
        /// Executes this strategy.
        /// </summary>
        /// <param name="itemContext">The currently active item context.</param>
        /// <param name="context">The currently active calculator context.</param>
        public void Execute(ISpreadItemCalculatorContext itemContext, ISpreadCalculatorContext context)
        {
            // Both the general hidden item share and the specific hidden allocations come from one
            // pool, so both must be taken out of it.
            context.Pools.HiddenItem.Pool.RemoveResourceTypeValueFromPool(itemContext.SpreadResult.AllocatedHiddenItems);
            // The per-allocation totals are combined into one collection before removal; with no
            // specific allocations, nothing beyond the general share is removed.
            context.Pools.HiddenItem.Pool.RemoveResourceTypeValueFromPool(itemContext.SpreadResult.SpecificallyAllocatedHiddenItems.Values.CombineResourceTypeTotalCollections());
        }
    }

    /// <summary>
    /// Defines hidden specific allocations not receiving hidden items pool value removal strategy.
    /// </summary>
    public class HiddenSpecificAllocationsNotReceivingHiddenItemsPoolValueRemovalStrategy : IPoolValueRemovalStrategy
    {
        /// <summary>
        /// Executes this strategy.
        /// </summary>
        /// <param name="itemContext">The currently active item context.</param>
        /// <param name="context">The currently active calculator context.</param>
        public void Execute(ISpreadItemCalculatorContext itemContext, ISpreadCalculatorContext context)
        {
            // The ContainsKey check skips items without a specific hidden item allocation, so the
            // indexer below cannot throw.
            if (!(itemContext.SpreadItem.ReceivesHiddenItemSpread) && context.Pools.HiddenItem.SpecificAllocationPool.AllocatedResourceTypeTotalsByAllocationId.ContainsKey(itemContext.SpreadItem.Id))
            {
                // Removes this item's specific hidden item allocation from the total excluded from
                // hidden item spread.
                context.Pools.HiddenItem.SpecificAllocationPool.SpecificAllocationsExcludedFromHiddenItemSpread.RemoveResourceTypeValueFromPool(context.Pools.HiddenItem.SpecificAllocationPool.AllocatedResourceTypeTotalsByAllocationId[itemContext.SpreadItem.Id]);
            }
        }
    }

    /// <summary>
    /// Defines hidden specific allocations not receiving margin items pool value removal strategy.
    /// </summary>
    public class HiddenSpecificAllocationsNotReceivingMarginItemsPoolValueRemovalStrategy : IPoolValueRemovalStrategy
    {
        /// <summary>
        /// Executes this strategy.
        /// </summary>
        /// <param name="itemContext">The currently active item context.</param>
        /// <param name="context">The currently active calculator context.</param>
        public void Execute(ISpreadItemCalculatorContext itemContext, ISpreadCalculatorContext context)
        {
            // Runs only for items excluded from margin spread that hold a specific hidden item
            // allocation.
            if (!(itemContext.SpreadItem.ReceivesMarginSpread) && context.Pools.HiddenItem.SpecificAllocationPool.AllocatedResourceTypeTotalsByAllocationId.ContainsKey(itemContext.SpreadItem.Id))
            {
                // Removes the item's specific hidden item allocation from the total excluded from
                // margin spread.
                context.Pools.HiddenItem.SpecificAllocationPool.SpecificAllocationsExcludedFromMarginSpread.RemoveResourceTypeValueFromPool(context.Pools.HiddenItem.SpecificAllocationPool.AllocatedResourceTypeTotalsByAllocationId[itemContext.SpreadItem.Id]);
            }
        }
    }

    /// <summary>
    /// Defines hidden specific allocations not receiving overhead items pool value removal strategy.
    /// </summary>
    public class HiddenSpecificAllocationsNotReceivingOverheadItemsPoolValueRemovalStrategy : IPoolValueRemovalStrategy
    {
        /// <summary>
        /// Executes this strategy.
        /// </summary>
        /// <param name="itemContext">The currently active item context.</param>
        /// <param name="context">The currently active calculator context.</param>
        public void Execute(ISpreadItemCalculatorContext itemContext, ISpreadCalculatorContext context)
        {
            // Runs only for items excluded from overhead spread that hold a specific hidden item
            // allocation.
            if (!(itemContext.SpreadItem.ReceivesOverheadSpread) && context.Pools.HiddenItem.SpecificAllocationPool.AllocatedResourceTypeTotalsByAllocationId.ContainsKey(itemContext.SpreadItem.Id))
            {
                // Removes the item's specific hidden item allocation from the total excluded from
                // overhead spread.
                context.Pools.HiddenItem.SpecificAllocationPool.SpecificAllocationsExcludedFromOverheadSpread.RemoveResourceTypeValueFromPool(context.Pools.HiddenItem.SpecificAllocationPool.AllocatedResourceTypeTotalsByAllocationId[itemContext.SpreadItem.Id]);
            }
        }
    }
    
    /// <summary>
    /// Defines hidden specific allocations not receiving postadjustment items pool value removal strategy.
    /// </summary>
    public class HiddenSpecificAllocationsNotReceivingPostadjustmentItemsPoolValueRemovalStrategy : IPoolValueRemovalStrategy
    {
        /// <summary>
        /// Executes this strategy.
        /// </summary>
        /// <param name="itemContext">The currently active item context.</param>
        /// <param name="context">The currently active calculator context.</param>
        public void Execute(ISpreadItemCalculatorContext itemContext, ISpreadCalculatorContext context)
        {
            // Runs only for items excluded from post-adjustment spread that hold a specific hidden
            // item allocation.
            if (!(itemContext.SpreadItem.ReceivesPostAdjustmentSpread) && context.Pools.HiddenItem.SpecificAllocationPool.AllocatedResourceTypeTotalsByAllocationId.ContainsKey(itemContext.SpreadItem.Id))
            {
                // Removes the item's specific hidden item allocation from the total excluded from
                // post-adjustment spread.
                context.Pools.HiddenItem.SpecificAllocationPool.SpecificAllocationsExcludedFromPostAdjustmentSpread.RemoveResourceTypeValueFromPool(context.Pools.HiddenItem.SpecificAllocationPool.AllocatedResourceTypeTotalsByAllocationId[itemContext.SpreadItem.Id]);
            }
        }
    }
    
    /// <summary>
    /// Defines hidden specific allocations not receiving preadjustment items pool value removal strategy.
    /// </summary>
    public class HiddenSpecificAllocationsNotReceivingPreadjustmentItemsPoolValueRemovalStrategy : IPoolValueRemovalStrategy
    {
        /// <summary>
        /// Executes this strategy.
        /// </summary>
        /// <param name="itemContext">The currently active item context.</param>
        /// <param name="context">The currently active calculator context.</param>
        public void Execute(ISpreadItemCalculatorContext itemContext, ISpreadCalculatorContext context)
        {
            // Runs only for items excluded from pre-adjustment spread that hold a specific hidden
            // item allocation.
            if (!(itemContext.SpreadItem.ReceivesPreAdjustmentSpread) && context.Pools.HiddenItem.SpecificAllocationPool.AllocatedResourceTypeTotalsByAllocationId.ContainsKey(itemContext.SpreadItem.Id))
            {
                // Removes the item's specific hidden item allocation from the total excluded from
                // pre-adjustment spread.
                context.Pools.HiddenItem.SpecificAllocationPool.SpecificAllocationsExcludedFromPreAdjustmentSpread.RemoveResourceTypeValueFromPool(context.Pools.HiddenItem.SpecificAllocationPool.AllocatedResourceTypeTotalsByAllocationId[itemContext.SpreadItem.Id]);
            }
        }
    }

    /// <summary>
    /// Defines hidden specific allocations not receiving risk and opportunities items pool value removal strategy.
    /// </summary>
    public class HiddenSpecificAllocationsNotReceivingRiskOpportunityItemsPoolValueRemovalStrategy : IPoolValueRemovalStrategy
    {
        /// <summary>
        /// Executes this strategy.
        /// </summary>
        /// <param name="itemContext">The currently active item context.</param>
        /// <param name="context">The currently active calculator context.</param>
        public void Execute(ISpreadItemCalculatorContext itemContext, ISpreadCalculatorContext context)
        {
            // Runs only for items excluded from risk and opportunities spread that hold a specific
            // hidden item allocation.
            if (!(itemContext.SpreadItem.ReceivesRiskAndOpportunitiesSpread) && context.Pools.HiddenItem.SpecificAllocationPool.AllocatedResourceTypeTotalsByAllocationId.ContainsKey(itemContext.SpreadItem.Id))
            {
                // Removes the item's specific hidden item allocation from the total excluded from
                // risk and opportunities spread.
                context.Pools.HiddenItem.SpecificAllocationPool.SpecificAllocationsExcludedFromRiskAndOpportunitiesSpread.RemoveResourceTypeValueFromPool(context.Pools.HiddenItem.SpecificAllocationPool.AllocatedResourceTypeTotalsByAllocationId[itemContext.SpreadItem.Id]);
            }
        }
    }
}
