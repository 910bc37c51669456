/*
 * Splits an item's direct cost into fractions per resource type so that a nomination can be
 * divided across those types. Only types with a non-zero amount in the received pools get a share.
 * Shares use absolute values, so a negative direct total still yields a positive fraction.
 */
using Calretec.ExpertEstimation.Calculations.Calculators;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadItemCalculators;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.Nominations.ResourceTypePortionsForNomination
{
	public class ResourceTypePortionsForNominationsCalculator : IResourceTypePortionsForNominationsCalculator
	{
		public IDictionary<ResourceType, decimal?> CalculateResourceTypePortionsForNomination(ISpreadItemCalculatorContext itemContext, ISpreadCalculatorContext context, IReadOnlyDictionary<ResourceType, decimal> receivedPoolResourceTypeTotals)
		{
			// Types whose received pool total is zero are excluded here and get no share.
			var typesWithSpreadValue = receivedPoolResourceTypeTotals.Where(t => !t.Value.IsZero()).Select(t => t.Key).ToArray();

			var directTotalsByResourceType = ((IResourceUsageCalculator)context.ResourceUsageCalculator).GetBaseResourceTypeDirectTotalsWithoutSellRates(itemContext.SpreadItem.ResourceUsage, context.SpreadCalculatorSettings.CalculateResourceSellRateType);
			var totalsJustForTypesWithSpreadValue = directTotalsByResourceType.Where(k => typesWithSpreadValue.Contains(k.Key));
			// Null direct totals count as 0. For example, pooled types A = 300 and B = -100 give a
			// denominator of 400, so A gets 0.75 and B gets 0.25.
			var directTotalFromTypesWithSpreadValue = totalsJustForTypesWithSpreadValue.Sum(t => Math.Abs(t.Value.GetValueOrDefault()));

			// When no pooled type has direct cost, each zero or null pooled type gets an equal
			// share instead (three such types get 1/3 each). Types outside the pooled set keep
			// their raw direct total.
			if (directTotalFromTypesWithSpreadValue.IsZero())
			{
				var typesWithZeros = totalsJustForTypesWithSpreadValue.Where(i => i.Value.IsNullOrZero()).Select(t => t.Key).ToArray();
				return directTotalsByResourceType.ToDictionary(k => k.Key, v => typesWithZeros.Contains(v.Key) ? (decimal?)(1m / typesWithZeros.Length) : v.Value);
			}

			return directTotalsByResourceType.ToDictionary(k => k.Key, v =>
			{
				// Types outside the pooled set, or with a null or zero direct cost, map to null
				// rather than 0.
				if (!typesWithSpreadValue.Contains(v.Key) || !v.Value.IsNotNullOrZero())
				{
					return null;
				}

				return (decimal?)Math.Abs(v.Value.GetValueOrDefault() / directTotalFromTypesWithSpreadValue);
			});
		}
	}
}
