/*
 * Subtracts one spread item's resource-type totals from the direct-cost pools held in the shared
 * calculator context, with each class handling one pool under one condition. Every strategy has
 * the same Execute signature, reads the item through the item context and writes only to
 * context.Pools.Direct, so the caller's pools change as each strategy runs. Three strategies
 * depend on the sell-rate mode and return early in any other mode, while the rest act when the
 * item opts out of a particular spread. Two strategies need a direct-cost item context and throw
 * if given another kind.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadItemCalculators;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.PoolValueRemovalStrategies.Direct
{
    /// <summary>
    /// Defines direct cost pool value without sellrates removal strategy.
    /// </summary>
    public class DirectIgnoreSellRatesPoolValueRemovalStrategy : IPoolValueRemovalStrategy
    {
        /// <summary>
        /// Acts only in the ignore-sell-rates mode, while
        /// DirectWithSellRatesPoolValueRemovalStrategy handles the same ResourcesWithoutSellRates
        /// pool only in the sell-rates-on-resources mode, so in a given run at most one of the two
        /// reduces that pool.
        /// </summary>
        public void Execute(ISpreadItemCalculatorContext itemContext, ISpreadCalculatorContext context)
        {
            if (context.SpreadCalculatorSettings.CalculateResourceSellRateType == CalculateResourceSellRateMode.IgnoreSellRates)
            {
                // The item's base totals are removed as they stand, with no escalation added,
                // unlike the sell-rates strategy below.
                context.Pools.Direct.ResourcesWithoutSellRates.RemoveResourceTypeValueFromPool(itemContext.SpreadItem.BaseResourceTypeTotals);
            }
        }
    }

    /// <summary>
    /// Defines direct cost element pool value removal strategy if margin or override margin not included when using without sellrate mode
    /// </summary>
    public class DirectNotReceivingMarginOrOverrideMarginIgnoreSellRatesPoolValueRemovalStrategy : IPoolValueRemovalStrategy
    {
        public void Execute(ISpreadItemCalculatorContext itemContext, ISpreadCalculatorContext context)
        {
            if(context.SpreadCalculatorSettings.CalculateResourceSellRateType != CalculateResourceSellRateMode.IgnoreSellRates)
            {
                return;
            }
            // The override-margin fields exist only on the direct-cost context, so any other
            // context type raises an exception instead of being skipped. Because this check
            // follows the mode test, a wrong context type passes without error in other modes.
            if (!(itemContext is IDirectCostSpreadItemCalculatorContext directCostSpreadItemCalculatorContext))
            {
                throw new Exceptions.ExpertEstimationException("Wrong Item Context type in GetType");
            }
            // An item with override margin applied to the item itself is excluded from margin
            // spread even when its ReceivesMarginSpread flag is set.
            var excludeForOverrideMarginItem = directCostSpreadItemCalculatorContext.DirectCostSpreadItem.MarginType == MarginType.OverrideMargin &&
                                               directCostSpreadItemCalculatorContext.DirectCostSpreadItem.ApplyToItemType == ApplyMarginToItemType.Item;

            // Either condition is enough. For example, an item with MarginType OverrideMargin and
            // ApplyToItemType Item is removed from the pool even when ReceivesMarginSpread is
            // true.
            if (!(itemContext.SpreadItem.ReceivesMarginSpread) || excludeForOverrideMarginItem)
            {
                // Base totals are used here, whereas the sell-rates counterpart removes totals
                // recomputed from resource usage.
                context.Pools.Direct.DirectTotalExcludedFromMarginSpread.RemoveResourceTypeValueFromPool(itemContext.SpreadItem.BaseResourceTypeTotals);
            }
        }
    }

    /// <summary>
    /// Defines direct cost element pool value removal strategy if margin or override margin not included when using with sellrates
    /// </summary>
    public class DirectNotReceivingMarginOrOverrideMarginWithSellRatesPoolValueRemovalStrategy : IPoolValueRemovalStrategy
    {
        /// <summary>
        /// Same exclusion rule as the ignore-sell-rates variant, but active only when sell rates
        /// are applied on resources.
        /// </summary>
        public void Execute(ISpreadItemCalculatorContext itemContext, ISpreadCalculatorContext context)
        {
            if (context.SpreadCalculatorSettings.CalculateResourceSellRateType != CalculateResourceSellRateMode.SellRatesOnResources)
            {
                return;
            }
            if (!(itemContext is IDirectCostSpreadItemCalculatorContext directCostSpreadItemCalculatorContext))
            {
                throw new Exceptions.ExpertEstimationException("Wrong Item Context type in GetType");
            }
            var excludeForOverrideMarginItem = directCostSpreadItemCalculatorContext.DirectCostSpreadItem.MarginType == MarginType.OverrideMargin &&
                                               directCostSpreadItemCalculatorContext.DirectCostSpreadItem.ApplyToItemType == ApplyMarginToItemType.Item;

            if (!(itemContext.SpreadItem.ReceivesMarginSpread) || excludeForOverrideMarginItem)
            {
                // Instead of BaseResourceTypeTotals, the direct totals without sell rates are
                // recomputed from the item's resource usage and removed. No escalation totals are
                // added here, even when escalation is factored into spreading.
                var resourceTypeDirectTotalsWithoutSellRates = context.ResourceUsageCalculator.GetBaseResourceTypeDirectTotalsWithoutSellRates(itemContext.SpreadItem.ResourceUsage, context.SpreadCalculatorSettings.CalculateResourceSellRateType);
                context.Pools.Direct.DirectTotalExcludedFromMarginSpread.RemoveResourceTypeValueFromPool(resourceTypeDirectTotalsWithoutSellRates);
            }
        }
    }
    
    /// <summary>
    /// Defines direct cost element pool value removal strategy if not receiving overhead
    /// </summary>
    public class DirectNotReceivingOverheadPoolValueRemovalStrategy : IPoolValueRemovalStrategy
    {
        public void Execute(ISpreadItemCalculatorContext itemContext, ISpreadCalculatorContext context)
        {
            // Applies in every sell-rate mode, and the pool is reduced only for items whose
            // ReceivesOverheadSpread is false. The pre-adjustment, post-adjustment, risk and
            // hidden-item strategies below follow the same pattern, each with its own flag and
            // pool.
            if (!(itemContext.SpreadItem.ReceivesOverheadSpread))
            {
                context.Pools.Direct.DirectTotalExcludedFromOverheadSpread.RemoveResourceTypeValueFromPool(itemContext.SpreadItem.BaseResourceTypeTotals);
            }
        }
    }
    
    /// <summary>
    /// Defines direct cost element pool value removal strategy if not receiving postadjustment
    /// </summary>
    public class DirectNotReceivingPostAdjustmentPoolValueRemovalStrategy : IPoolValueRemovalStrategy
    {
        public void Execute(ISpreadItemCalculatorContext itemContext, ISpreadCalculatorContext context)
        {
            if (!(itemContext.SpreadItem.ReceivesPostAdjustmentSpread))
            {
                context.Pools.Direct.DirectTotalExcludedFromPostAdjustmentSpread.RemoveResourceTypeValueFromPool(itemContext.SpreadItem.BaseResourceTypeTotals);
            }
        }
    }
    
    /// <summary>
    /// Defines direct cost element pool value removal strategy if not receiving preadjustment
    /// </summary>
    public class DirectNotReceivingPreAdjustmentPoolValueRemovalStrategy : IPoolValueRemovalStrategy
    {
        public void Execute(ISpreadItemCalculatorContext itemContext, ISpreadCalculatorContext context)
        {
            if (!(itemContext.SpreadItem.ReceivesPreAdjustmentSpread))
            {
                context.Pools.Direct.DirectTotalExcludedFromPreAdjustmentSpread.RemoveResourceTypeValueFromPool(itemContext.SpreadItem.BaseResourceTypeTotals);
            }
        }
    }
    
    /// <summary>
    /// Defines direct cost element pool value removal strategy if not receiving risk and opportunities
    /// </summary>
    public class DirectNotReceivingRiskAndOpportunitiesPoolValueRemovalStrategy : IPoolValueRemovalStrategy
    {
        public void Execute(ISpreadItemCalculatorContext itemContext, ISpreadCalculatorContext context)
        {
            if (!(itemContext.SpreadItem.ReceivesRiskAndOpportunitiesSpread))
            {
                context.Pools.Direct.DirectTotalExcludedFromRiskAndOpportunitiesSpread.RemoveResourceTypeValueFromPool(itemContext.SpreadItem.BaseResourceTypeTotals);
            }
        }
    }
    
    /// <summary>
    /// Defines direct cost element pool value removal strategy if not receiving hidden items
    /// </summary>
    public class DirectNotReceivingHiddenItemsPoolValueRemovalStrategy : IPoolValueRemovalStrategy
    {
        public void Execute(ISpreadItemCalculatorContext itemContext, ISpreadCalculatorContext context)
        {
            if (!(itemContext.SpreadItem.ReceivesHiddenItemSpread))
            {
                context.Pools.Direct.DirectTotalExcludedFromHiddenItemSpread.RemoveResourceTypeValueFromPool(itemContext.SpreadItem.BaseResourceTypeTotals);
            }
        }
    }
    
    /// <summary>
    /// Defines direct cost element pool value removal strategy when using with sellrates
    /// </summary>
    public class DirectWithSellRatesPoolValueRemovalStrategy : IPoolValueRemovalStrategy
    {
        /// <summary>
        /// Reduces both resource pools, with and without sell rates, in one call and only when sell
        /// rates are on resources.
        /// </summary>
        public void Execute(ISpreadItemCalculatorContext itemContext, ISpreadCalculatorContext context)
        {
            if (context.SpreadCalculatorSettings.CalculateResourceSellRateType != CalculateResourceSellRateMode.SellRatesOnResources)
            {
                return;
            }

            // Both figures are derived from the item's resource usage with the current mode passed
            // through. Given the guard above, that mode is always SellRatesOnResources at this
            // point.
            var resourceTypeDirectTotalsWithoutSellRates = context.ResourceUsageCalculator.GetBaseResourceTypeDirectTotalsWithoutSellRates(itemContext.SpreadItem.ResourceUsage, context.SpreadCalculatorSettings.CalculateResourceSellRateType);
            var resourceTypeDirectTotalsWithSellRates = context.ResourceUsageCalculator.GetBaseResourceTypeDirectTotalsWithSellRates(itemContext.SpreadItem.ResourceUsage, context.SpreadCalculatorSettings.CalculateResourceSellRateType);

            // When escalation is factored into spreading, the item's escalation totals are merged
            // into each figure before removal, so the pools lose direct plus escalation amounts.
            // Otherwise only the direct amounts are removed.
            if (context.IsEscalationFactoredInSpreading)
            {
                // Each figure is combined only with the escalation collection of the same basis:
                // without sell rates with without, and with sell rates with with. This keeps the
                // two bases from mixing.
                resourceTypeDirectTotalsWithoutSellRates = new[] { resourceTypeDirectTotalsWithoutSellRates, itemContext.SpreadItem.EscalationResourceTypeTotalsWithoutSellRates}.CombineResourceTypeTotalCollections();

                resourceTypeDirectTotalsWithSellRates = new[] { resourceTypeDirectTotalsWithSellRates, itemContext.SpreadItem.EscalationResourceTypeTotalsWithSellRates }.CombineResourceTypeTotalCollections();
            }
            // The two removals are independent, and each pool receives only the figure that
            // matches its own sell-rate basis.
            context.Pools.Direct.ResourcesWithoutSellRates.RemoveResourceTypeValueFromPool(resourceTypeDirectTotalsWithoutSellRates);

            context.Pools.Direct.ResourcesWithSellRates.RemoveResourceTypeValueFromPool(resourceTypeDirectTotalsWithSellRates);
        }
    }
}
