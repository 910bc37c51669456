/*
 * Works out how much pooled value a single spread item is nominated against. It gathers the
 * per-resource-type totals of each spread pool the item is flagged to receive and merges them into
 * one per-type map. The total variant reduces that map to a single decimal.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadItemCalculators;
using Calretec.ExpertEstimation.Enums;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.Nominations.NominationTotalValueCalculator
{
	public class NominationTotalValueCalculator : INominationTotalValueCalculator
	{
		public IReadOnlyDictionary<ResourceType, decimal> CalculateTotalValueUsedForNominationPerResType(ISpreadItemCalculatorContext itemContext, ISpreadCalculatorContext context)
		{
			// There is one entry per received pool, and the flags are independent, so any subset
			// of the six pools may be included.
			var pools = new List<IReadOnlyDictionary<ResourceType, decimal>>();

			if (itemContext.SpreadItem.ReceivesHiddenItemSpread)
			{
				// The hidden item and overhead pools expose their totals through their Pool
				// member, while the other four pools expose them directly.
				pools.Add(context.Pools.HiddenItem.Pool.ResourceTypeTotals);
			}

			if (itemContext.SpreadItem.ReceivesOverheadSpread)
			{
				pools.Add(context.Pools.Overhead.Pool.ResourceTypeTotals);
			}

			if (itemContext.SpreadItem.ReceivesRiskAndOpportunitiesSpread)
			{
				pools.Add(context.Pools.RiskAndOpportunity.ResourceTypeTotals);
			}

			if (itemContext.SpreadItem.ReceivesPreAdjustmentSpread)
			{
				pools.Add(context.Pools.PremarginAdjustment.ResourceTypeTotals);
			}

			if (itemContext.SpreadItem.ReceivesMarginSpread)
			{
				pools.Add(context.Pools.Margin.ResourceTypeTotals);
			}

			if (itemContext.SpreadItem.ReceivesPostAdjustmentSpread)
			{
				pools.Add(context.Pools.PostmarginAdjustment.ResourceTypeTotals);
			}

			return pools.CombineResourceTypeTotalCollections();
		}

		public decimal CalculateTotalValueUsedForNomination(ISpreadItemCalculatorContext itemContext, ISpreadCalculatorContext context)
		{
			var amounts = CalculateTotalValueUsedForNominationPerResType(itemContext, context);

			// Adds the merged per-type amounts; for example, 100 for one type and 50 for another
			// give 150.
			return amounts.Values.Sum();
		}
	}
}
