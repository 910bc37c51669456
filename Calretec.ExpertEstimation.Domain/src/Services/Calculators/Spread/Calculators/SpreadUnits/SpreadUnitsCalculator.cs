/*
 * Fills an item's spread units per resource type by scaling the pool's units by the item's share
 * of the pool total. By default that share is the item's overall spread total divided by the pool
 * total excluding allocations. With ResourceTypeContent, both sides of the share use only the
 * current resource type's totals.
 */
using System.Linq;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Pools;
using Calretec.ExpertEstimation.Enums;
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadUnits;

public class SpreadUnitsCalculator : ISpreadUnitsCalculator
{
	public void CalculateSpreadPoolUnits(IItemSpreadResult result, Func<IItemSpreadResult, IDictionary<ResourceType, decimal?>> spreadValueByResourceType,
		Func<IItemSpreadResult, IDictionary<ResourceType, IDictionary<string, decimal>>> spreadUnitsByResourceType, ISpreadPoolWithSpecificAllocations pool,
		SpreadCalculationType spreadType)
	{
		var spreadResourceTypeTotals = spreadValueByResourceType(result);
		var spreadUnitsPerResourceType = spreadUnitsByResourceType(result);
		var initialPoolTotal = pool.InitialPoolResourceTypeTotalsExcludingAllocations.Values.Sum();
		var itemPoolTotal = spreadResourceTypeTotals.Values.Sum() ?? 0;
		// Resource types missing from the item totals are written back as zero. Each type then
		// receives either an empty unit map or a scaled copy of the pool's map, written into the
		// dictionary returned by the units delegate.
		foreach (var resourceType in CommonConstants.NonGroupResourceTypes)
		{
			if (!spreadResourceTypeTotals.ContainsKey(resourceType))
			{
				spreadResourceTypeTotals[resourceType] = decimal.Zero;
			}

			if (spreadType == SpreadCalculationType.ResourceTypeContent)
			{
				initialPoolTotal = pool.InitialPoolResourceTypeTotals[resourceType].IsZero()
					? decimal.Zero
					: pool.InitialPoolResourceTypeTotals[resourceType];
				itemPoolTotal = spreadResourceTypeTotals[resourceType].IsNullOrZero()
					? decimal.Zero
					: spreadResourceTypeTotals[resourceType]!.Value;
			}

			// A near-zero pool total, or a pool with no units for this type, gives an empty map;
			// this also avoids dividing by zero.
			if (initialPoolTotal.IsApproxZero() || !pool.PoolUnitsPerResourceType.ContainsKey(resourceType))
			{
				spreadUnitsPerResourceType[resourceType] = new Dictionary<string, decimal>();
				continue;
			}

			// For example, an item total of 2,500 against a pool total of 10,000 gives 0.25, so a
			// pool unit value of 200 becomes 50.
			var typePercentage = itemPoolTotal / initialPoolTotal;

			spreadUnitsPerResourceType[resourceType] = pool.PoolUnitsPerResourceType[resourceType].ToDictionary(k => k.Key, v => v.Value * typePercentage);
		}
	}
}
