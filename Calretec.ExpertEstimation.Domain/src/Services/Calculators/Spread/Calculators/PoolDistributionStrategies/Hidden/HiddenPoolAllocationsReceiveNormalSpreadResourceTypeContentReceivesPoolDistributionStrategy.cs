/*
 * Chooses and computes the hidden-item spread for an item when allocations receive normal spread
 * under resource-type-content spreading. For each resource type it takes the item's value and
 * multiplies it by a pool factor. It then keeps only the uplift above the original value, which
 * the base class stores and turns into units and carbon factors.
 */
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.PoolFactors;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadCarbonFactors;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadItemCalculators;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadUnits;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.PoolDistributionStrategies.Hidden
{
	public class HiddenPoolAllocationsReceiveNormalSpreadResourceTypeContentReceivesPoolDistributionStrategy : HiddenPoolDistributionStrategyBase
	{
		public HiddenPoolAllocationsReceiveNormalSpreadResourceTypeContentReceivesPoolDistributionStrategy([NotNull] ISpreadUnitsCalculator spreadUnitsCalculator, [NotNull] ISpreadCarbonFactorsCalculator spreadCarbonFactorsCalculator, [NotNull] IEnumerable<IPoolFactorCalculator> poolFactorCalculators)
			: base(spreadUnitsCalculator, spreadCarbonFactorsCalculator, poolFactorCalculators)
		{ }

		/// <summary>
		/// All three conditions must hold: the allocations-receive-normal-spread setting, the
		/// ResourceTypeContent calculation type, and an item that receives hidden item spread.
		/// </summary>
		public override bool UseThisStrategy(ISpreadCalculatorContext context, ISpreadItemCalculatorContext itemContext)
		{
			return context.SpreadCalculatorSettings.AllocationsReceiveNormalSpread
					&& context.SpreadCalculatorSettings.SpreadCalculationType == SpreadCalculationType.ResourceTypeContent
					&& itemContext.SpreadItem.ReceivesHiddenItemSpread;
		}

		protected override IDictionary<ResourceType, decimal?> CalculateAllocatedValue([NotNull] ISpreadCalculatorContext context, [NotNull] ISpreadItemCalculatorContext itemContext)
		{
			// With allocations before hidden spread, the uplift is applied to totals that already
			// include allocations; otherwise it is applied to the item's base resource type totals
			// only.
			var poolValuesToUse = context.SpreadCalculatorSettings.AllocationsBeforeHiddenSpread ? itemContext.TotalsIncludingAllocations : itemContext.SpreadItem.BaseResourceTypeTotals;
			// The third argument is true because this strategy applies normal spread.
			// SingleOrDefault also throws if more than one calculator matches, so exactly one may
			// match.
			var poolFactorCalculator = PoolFactorCalculators.SingleOrDefault(s => s.UseThisStrategy(PoolType, context.SpreadCalculatorSettings.AllocationsBeforeHiddenSpread, true));

			if (poolFactorCalculator == null)
			{
				throw new ExpertEstimationException($"Could not find PoolFactor Calculator. [Pool: {PoolType}, NormalSpread: true, AllocationsBefore: {context.SpreadCalculatorSettings.AllocationsBeforeHiddenSpread}].");
			}

			return poolValuesToUse
				.ToDictionary(
					k => k.Key,
					v =>
					{
						var factor = poolFactorCalculator.CalculateFactor(context, v.Key);

						if (factor != 0)
						{
							// Returns only the added amount: a value of 1000 with a factor of 1.05
							// gives 1050 − 1000 = 50.
							return v.Value * factor - v.Value;
						}

						// A zero factor yields no hidden allocation instead of 1000 × 0 − 1000 =
						// −1000.
						return 0;
					});
		}
	}
}
