/*
 * Provides the shared hidden-pool step that derived strategies plug their per-resource-type value
 * calculation into. Execute stores the derived values on the item's spread result and computes
 * hidden units and carbon factors from them against the hidden item pool. If the item also has a
 * specific hidden allocation, the normal-spread results may be cleared. The specific allocation
 * and its units and carbon factors are then added, and the shared pools in context.Pools are
 * adjusted. Those pool changes are visible to whatever runs after this call with the same context.
 */
using JetBrains.Annotations;
using Calretec.ExpertEstimation.Domain.Enumerations;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.PoolFactors;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadCarbonFactors;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadItemCalculators;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadUnits;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.PoolDistributionStrategies.Hidden
{
	public abstract class HiddenPoolDistributionStrategyBase : PoolDistributionStrategyBase
	{
		private readonly ISpreadUnitsCalculator _spreadUnitsCalculator;
		private readonly ISpreadCarbonFactorsCalculator _spreadCarbonFactorsCalculator;

		/// <summary>
		/// Derived strategies return the hidden amount per resource type; Execute assigns the
		/// returned dictionary directly to the spread result.
		/// </summary>
		protected abstract IDictionary<ResourceType, decimal?> CalculateAllocatedValue([NotNull] ISpreadCalculatorContext context, [NotNull] ISpreadItemCalculatorContext itemContext);

		protected HiddenPoolDistributionStrategyBase([NotNull] ISpreadUnitsCalculator spreadUnitsCalculator, [NotNull] ISpreadCarbonFactorsCalculator spreadCarbonFactorsCalculator, [NotNull] IEnumerable<IPoolFactorCalculator> poolFactorCalculators)
		{
			PoolFactorCalculators = poolFactorCalculators;
			_spreadCarbonFactorsCalculator = spreadCarbonFactorsCalculator;
			_spreadUnitsCalculator = spreadUnitsCalculator;
		}

		/// <summary>
		/// Exposed so that derived classes can pick the factor calculator matching PoolType and
		/// their settings.
		/// </summary>
		protected IEnumerable<IPoolFactorCalculator> PoolFactorCalculators { get; }

		public override SpreadPoolType PoolType
		{
			get { return SpreadPoolType.Hidden; }
		}

		public override void Execute(ISpreadCalculatorContext context, ISpreadItemCalculatorContext itemContext)
		{
			itemContext.SpreadResult.AllocatedHiddenItems = CalculateAllocatedValue(context, itemContext);

			// Units and carbon factors are derived from AllocatedHiddenItems, so they must be
			// computed after it is assigned on the line above.
			_spreadUnitsCalculator.CalculateSpreadPoolUnits(itemContext.SpreadResult, i => i.AllocatedHiddenItems, i => i.HiddenUnits, context.Pools.HiddenItem, context.SpreadCalculatorSettings.SpreadCalculationType);
			_spreadCarbonFactorsCalculator.CalculateSpreadPoolCarbonFactors(itemContext.SpreadResult, i => i.AllocatedHiddenItems, i => i.HiddenCarbonFactors, context.Pools.HiddenItem, context.SpreadCalculatorSettings.SpreadCalculationType);

			// Items without a specific hidden allocation keep just the normal-spread results
			// computed above.
			if (itemContext.SpecificHiddenAllocation.IsNullOrEmpty())
			{
				return;
			}

			// When allocations do not receive normal spread, the specific allocation replaces the
			// normal hidden spread. The amounts, units and carbon factors are all cleared,
			// including the two just computed.
			if (!context.SpreadCalculatorSettings.AllocationsReceiveNormalSpread)
			{
				itemContext.SpreadResult.AllocatedHiddenItems.Clear();
				itemContext.SpreadResult.HiddenUnits.Clear();
				itemContext.SpreadResult.HiddenCarbonFactors.Clear();
			}

			itemContext.SpreadResult.SpecificallyAllocatedHiddenItems.AddResourceTypeValueBySourceId(itemContext.SpecificHiddenAllocation);

			// Units and carbon factors for the specific allocation are looked up by the item's Id
			// and are added only when the specific allocation pool has an entry for it.
			if (context.Pools.HiddenItem.SpecificAllocationPool.AllocatedResourceTypeUnitTotalsBySourceIdByAllocationId.TryGetValue(itemContext.SpreadItem.Id, out var specificAllocationUnits))
			{
				itemContext.SpreadResult.HiddenUnitsSpecificallyAllocated.AddResourceTypeUnitValueBySourceId(specificAllocationUnits);
			}

			if (context.Pools.HiddenItem.SpecificAllocationPool.AllocatedResourceTypeCarbonFactorTotalsBySourceIdByAllocationId.TryGetValue(itemContext.SpreadItem.Id, out var specificAllocationCarbonFactors))
			{
				itemContext.SpreadResult.HiddenCarbonFactorsSpecificallyAllocated.AddResourceTypeCarbonFactorValueBySourceId(specificAllocationCarbonFactors);
			}

			// The item's base totals are taken out of the pool of direct totals receiving specific
			// hidden allocation. Its specific allocation values are combined across sources and
			// added to the hidden item pool.
			context.Pools.DirectTotalReceivingSpecificHiddenAllocation.RemoveResourceTypeValueFromPool(itemContext.SpreadItem.BaseResourceTypeTotals);
			context.Pools.HiddenItem.Pool.AddResourceTypeValueToPool(itemContext.SpecificHiddenAllocation.Values.CombineResourceTypeTotalCollections());
		}
	}
}
