/*
 * Writes one spread pool's share of a nomination into an item's spread result. Each subclass
 * supplies three selectors: the result dictionary, the pool, and the item flag saying whether the
 * item receives that pool. The two public methods fill that dictionary in different ways. One
 * works per resource type from given portions; the other splits a pool-to-total ratio by the
 * pool's own type proportions. Both fill it with zeros for each non-group type when the item does
 * not receive the pool.
 */
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Pools;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.Nominations.ResourceTypeSpreadPoolAmounts
{
	public abstract class NominationSpreadPoolAmountsCalculatorBase : INominationSpreadPoolAmountsCalculator
	{
		protected abstract Func<IItemSpreadResult, IDictionary<ResourceType, decimal?>> AllocatedPoolValueProperty { get; }
		protected abstract Func<ISpreadPools, ISpreadPool> SpreadPoolProperty { get; }
		protected abstract Func<IDirectScheduleItemForSpreadCalculations, bool> ReceivesPoolProperty { get; }

		public void AllocatePoolValuesPerResourceType(ISpreadNominationCalculationContext nominationContext, ISpreadCalculatorContext context, IDictionary<ResourceType, decimal?> resourceTypePortions, IReadOnlyDictionary<ResourceType, decimal> valueForNominationPerResourceType)
		{
			// The dictionary is changed in place on the item's spread result; nothing is returned.
			var result = AllocatedPoolValueProperty(nominationContext.ItemContext.SpreadResult);

			if (!ReceivesPoolProperty(nominationContext.ItemContext.SpreadItem))
			{
				result.ReplaceWith(CommonConstants.NonGroupResourceTypes.ToDictionary(i => i, i => (decimal?)0));
				return;
			}

			var pool = SpreadPoolProperty(context.Pools);

			foreach (var resourceTypePortion in resourceTypePortions)
			{
				// For example, a portion of 0.5, a remaining markup of 1000 and a pool total of
				// 200 out of a nominated 800 give 500 * 0.25 = 125. A missing type or a zero
				// nominated value makes the factor 0.
				var markupValue = resourceTypePortion.Value.GetValueOrDefault() * nominationContext.RemainingNominationMarkup;
				var portion = pool.ResourceTypeTotals.ContainsKey(resourceTypePortion.Key) && valueForNominationPerResourceType.ContainsKey(resourceTypePortion.Key) && !valueForNominationPerResourceType[resourceTypePortion.Key].IsZero()
					? (pool.ResourceTypeTotals[resourceTypePortion.Key] / valueForNominationPerResourceType[resourceTypePortion.Key])
					: 0m;
				// Only types in the portions are written; other entries keep their earlier values.
				result[resourceTypePortion.Key] = markupValue * portion;
			}
		}

		public void AllocatePoolValues(ISpreadNominationCalculationContext nominationContext, ISpreadCalculatorContext context, decimal availableNominationTotal)
		{
			var result = AllocatedPoolValueProperty(nominationContext.ItemContext.SpreadResult);

			if (!ReceivesPoolProperty(nominationContext.ItemContext.SpreadItem))
			{
				result.ReplaceWith(CommonConstants.NonGroupResourceTypes.ToDictionary(i => i, i => (decimal?)0));
				return;
			}

			var pool = SpreadPoolProperty(context.Pools);

			// For example, a pool total of 50 out of an available 200, with a markup of 400, gives
			// 100.
			var totalAmountPortion = (availableNominationTotal.IsZero() ? 0m : pool.Total / availableNominationTotal) * nominationContext.RemainingNominationMarkup;

			result.ReplaceWith(CalculateValuePerResourceType(pool.ResourceTypeTotals.CalculateResourceTypeProportionsOfTotal(), totalAmountPortion));
		}

		private IDictionary<ResourceType, decimal?> CalculateValuePerResourceType(IDictionary<ResourceType, decimal> resourceQuotas, decimal allocatedSpreadAmount)
		{
			// Every non-group type gets an entry, which is 0 when the pool has no quota for it.
			return CommonConstants.NonGroupResourceTypes.ToDictionary(r => r, v => resourceQuotas.ContainsKey(v) ? allocatedSpreadAmount * resourceQuotas[v] : (decimal?)0);
		}
	}
}
