/*
 * Item calculator for normal and rate-only items when sell rates are applied on resources. It
 * first records the margin already carried by the item's resource sell rates. It then picks, for
 * each pool type, the one distribution strategy that accepts this item and runs them all. The
 * surrounding steps, from allocations through rounding and finalisation, are driven by
 * SpreadItemCalculatorBase.CalculateItem.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.Calculators;
using Calretec.ExpertEstimation.Domain.Enumerations;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.ItemCalculationFinaliserStrategies;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.PoolDistributionStrategies;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.ProjectMessageCreator;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.RoundingCalculator;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadItemCalculators
{
	public class RateOnlyNormalSpreadItemSellRatesCalculator : RateOnlyNormalSpreadItemCalculatorBase
	{
		private readonly IEnumerable<IPoolDistributionStrategy> _poolDistributionStrategies;
		private readonly ISpreadCalculatorProjectMessageCreator _spreadCalculatorProjectMessageCreator;

		public RateOnlyNormalSpreadItemSellRatesCalculator(ISpreadRoundingCalculator spreadRoundingCalculator, IEnumerable<IPoolDistributionStrategy> poolDistributionStrategies, IEnumerable<IItemCalculationFinaliserStrategy> itemFinalizerStrategies, ISpreadCalculatorProjectMessageCreator spreadCalculatorProjectMessageCreator) : base(spreadRoundingCalculator, itemFinalizerStrategies)
		{
			_poolDistributionStrategies = poolDistributionStrategies;
			_spreadCalculatorProjectMessageCreator = spreadCalculatorProjectMessageCreator;
		}

		protected override void CalculateItemInternal(ISpreadItemCalculatorContext itemContext, ISpreadCalculatorContext context)
		{

			// The margin is computed from the item's resource usage, using the sell-rate type in
			// the calculation settings.
			itemContext.SpreadResult.AllocatedMarginFromResourcesWithSellRates = context.ResourceUsageCalculator.GetBaseResourceTypeMarginTotalsWithSellRates(itemContext.SpreadItem.ResourceUsage, context.SpreadCalculatorSettings.CalculateResourceSellRateType);

			if (!itemContext.SpreadItem.ReceivesMarginSpread)
			{
				// A project message is generated only for items that do not receive margin spread.
				_spreadCalculatorProjectMessageCreator.GenerateMarginFromResourceSellRatesMessage(context, itemContext.SpreadItem, false);
			}

			// SingleOrDefault throws if two strategies for the same pool type both accept the
			// item, and it gives null if none does. Pool types with no injected strategy at all
			// get no entry and are simply not distributed.
			var poolDistributionStrategiesByPoolType = _poolDistributionStrategies
				.GroupBy(i => i.PoolType)
				.ToDictionary(i => i.Key, i => i.SingleOrDefault(s => s.UseThisStrategy(context, itemContext)));

			var missingPoolDistributionStrategy = poolDistributionStrategiesByPoolType
				.Where(s => s.Value == null)
				.ToArray();

			// Every pool type lacking an accepting strategy is named in one exception before any
			// strategy has run, so the pools are not left half distributed.
			if (missingPoolDistributionStrategy.Any())
			{
				throw new ExpertEstimationException("Pool distribution strategies missing for the following pools; " + string.Join(",", missingPoolDistributionStrategy.Select(s => s.Key.ToString())));
			}

			foreach (var strategy in poolDistributionStrategiesByPoolType.Values)
			{
				strategy.Execute(context, itemContext);
			}
		}

		/// <summary>
		/// Both flags are set, so UseThisCalculator matches a request for either step.
		/// </summary>
		public override SpreadItemCalculationStep CalculationStep => SpreadItemCalculationStep.NormalItems | SpreadItemCalculationStep.RateOnlyItems;
		public override Enums.CalculateResourceSellRateMode SellRateMode => Enums.CalculateResourceSellRateMode.SellRatesOnResources;
	}
}
