/*
 * Template for item calculators. CalculateItem runs a fixed sequence around the subclass's
 * CalculateItemInternal: totals including specific allocations, specific margin, the internal
 * calculation, removal of specific allocations from the shared pools, sell values, rounding, and
 * finalisation. State moves through the item context and its SpreadResult, while the pools on the
 * shared calculator context are changed in place. Because of that, an item processed later sees
 * pools already reduced by earlier items.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Enumerations;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.ItemCalculationFinaliserStrategies;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.RoundingCalculator;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadItemCalculators
{
	public abstract class SpreadItemCalculatorBase : ISpreadItemCalculator
	{
		private readonly ISpreadRoundingCalculator _spreadRoundingCalculator;
		protected readonly IEnumerable<IItemCalculationFinaliserStrategy> ItemFinalizerStrategies;

		public abstract Enums.CalculateResourceSellRateMode SellRateMode { get; }
		public abstract SpreadItemCalculationStep CalculationStep { get; }
		protected abstract void CalculateItemInternal(ISpreadItemCalculatorContext itemContext, ISpreadCalculatorContext context);

		protected SpreadItemCalculatorBase(ISpreadRoundingCalculator spreadRoundingCalculator, IEnumerable<IItemCalculationFinaliserStrategy> itemFinalizerStrategies)
		{
			_spreadRoundingCalculator = spreadRoundingCalculator;
			ItemFinalizerStrategies = itemFinalizerStrategies;
		}
		// High level entrypoint
		public void CalculateItem(ISpreadItemCalculatorContext itemContext, ISpreadCalculatorContext context)
		{
			// This 0 check should always be done if the order of the calculation steps changes with regards to the remainder/specifichiddenitems
			if (itemContext.SpreadItem.Quantity == decimal.Zero)
			{
				// Items with zero quantity leave the result with only its initial Quantity.
				// Returning here also keeps CalculateSellValues from dividing by zero.
				return;
			}

			CalculateTotalIncludingAllocations(itemContext, context);
			AllocateSpecificMargin(itemContext, context);

			CalculateItemInternal(itemContext, context);
			// This runs after the internal step, so any pool distribution inside that step sees
			// the pools before this item's specific allocations are taken out.
			RemoveSpecificAllocationsFromPools(itemContext, context);
			CalculateSellValues(itemContext);
			RoundResults(itemContext, context);
			FinalizeSpreadResult(itemContext, context);
		}

		public bool UseThisCalculator(Enums.CalculateResourceSellRateMode sellRateMode, SpreadItemCalculationStep spreadItemCalculationStep)
        {
			// HasFlag is true when all bits of the argument are set in this value. For example,
			// NormalItems | RateOnlyItems matches a request for NormalItems, and a zero argument
			// matches every calculator.
			return CalculationStep.HasFlag(spreadItemCalculationStep) && SellRateMode.HasFlag(sellRateMode);
        }

		protected virtual void FinalizeSpreadResult(ISpreadItemCalculatorContext itemContext, ISpreadCalculatorContext context)
		{
			// Exactly one finaliser must accept the item. SingleOrDefault throws when several
			// match, and the null check below covers the case where none does.
			var finaliseItemStrategy = ItemFinalizerStrategies.SingleOrDefault(s => s.UseThisStrategy(itemContext, context));

			if (finaliseItemStrategy is null)
			{
				throw new ExpertEstimationException("No item finalizer strategy located");
			}

			finaliseItemStrategy.Execute(itemContext, context);
		}

		// These are only ever ran in this order currently, if they are not, this will need to be removed, they cannot be inside of the design, or replace this.

		protected void CalculateTotalIncludingAllocations(ISpreadItemCalculatorContext itemContext, ISpreadCalculatorContext context)
		{
			// Specific allocations are keyed by this item's Id and then by allocation id. An
			// allocation is null when the item has none in that pool.
			itemContext.SpecificHiddenAllocation = context.Pools.HiddenItem.SpecificAllocationPool.AllocatedResourceTypeTotalsBySourceIdByAllocationId.ContainsKey(itemContext.SpreadItem.Id) ? context.Pools.HiddenItem.SpecificAllocationPool.AllocatedResourceTypeTotalsBySourceIdByAllocationId[itemContext.SpreadItem.Id] : null;
			itemContext.SpecificOverheadAllocation = context.Pools.Overhead.SpecificAllocationPool.AllocatedResourceTypeTotalsBySourceIdByAllocationId.ContainsKey(itemContext.SpreadItem.Id) ? context.Pools.Overhead.SpecificAllocationPool.AllocatedResourceTypeTotalsBySourceIdByAllocationId[itemContext.SpreadItem.Id] : null;

			// The item's own base totals are merged with the summed hidden-item and overhead
			// allocations, so later steps work on the item's full cost.
			itemContext.TotalsIncludingAllocations = (new[] { itemContext.SpreadItem.BaseResourceTypeTotals, itemContext.SpecificHiddenAllocation?.Values.CombineResourceTypeTotalCollections(), itemContext.SpecificOverheadAllocation?.Values.CombineResourceTypeTotalCollections() }).CombineResourceTypeTotalCollections();
		}

		protected void AllocateSpecificMargin(ISpreadItemCalculatorContext itemContext, ISpreadCalculatorContext context)
		{
			// Extra margin takes precedence: when an item has both, the override margin is never
			// assigned.
			if (context.ExtraMarginByItemId.ContainsKey(itemContext.SpreadItem.Id))
			{
				itemContext.SpreadResult.AllocatedSpecificExtraMargin = context.ExtraMarginByItemId[itemContext.SpreadItem.Id];
				return;
			}

			if (context.OverrideMarginByItemId.ContainsKey(itemContext.SpreadItem.Id))
			{
				itemContext.SpreadResult.AllocatedSpecificOverrideMargin = context.OverrideMarginByItemId[itemContext.SpreadItem.Id];
			}
		}

		protected void RemoveSpecificAllocationsFromPools(ISpreadItemCalculatorContext itemContext, ISpreadCalculatorContext context)
		{
			// Allocations come out of a pool only when the item receives that kind of spread and
			// actually has an allocation in it.
			if (itemContext.SpreadItem.ReceivesOverheadSpread && !itemContext.SpecificOverheadAllocation.IsNullOrEmpty())
			{
				context.Pools.Overhead.SpecificAllocationPool.RemoveResourceTypeValueFromPool(itemContext.SpecificOverheadAllocation.Values.CombineResourceTypeTotalCollections());
			}
			if (itemContext.SpreadItem.ReceivesHiddenItemSpread && !itemContext.SpecificHiddenAllocation.IsNullOrEmpty())
			{
				context.Pools.HiddenItem.SpecificAllocationPool.RemoveResourceTypeValueFromPool(itemContext.SpecificHiddenAllocation.Values.CombineResourceTypeTotalCollections());
			}
		}

		protected void CalculateSellValues(ISpreadItemCalculatorContext itemContext)
		{
			// Example: an estimated total of 1000 plus 200 allocated gives a sell total of 1200.
			// With a quantity of 10, the sell rate is 120.
			itemContext.SpreadResult.CalculatedSellTotal = itemContext.SpreadItem.EstimatedTotal + itemContext.SpreadResult.AllocatedTotal;
			itemContext.SpreadResult.CalculatedSellRate = itemContext.SpreadResult.CalculatedSellTotal / itemContext.SpreadResult.Quantity;
		}

		protected void RoundResults(ISpreadItemCalculatorContext itemContext, ISpreadCalculatorContext context)
		{
			_spreadRoundingCalculator.CalculateRoundedItemSpreadResults(itemContext, context);

		}
	}
}
