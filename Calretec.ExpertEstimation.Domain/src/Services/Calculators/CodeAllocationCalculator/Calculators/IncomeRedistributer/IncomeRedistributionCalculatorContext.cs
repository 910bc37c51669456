/*
 * Holds the per-resource-type margin and overhead figures that income redistribution steps read
 * and change. Four dictionaries are kept as the very instances passed in. The two Remaining margin
 * dictionaries start as separate copies of their originals, so working values can change while the
 * originals still show where they began.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Calculators.IncomeRedistributer
{
	public class IncomeRedistributionCalculatorContext : IIncomeRedistributionCalculatorContext
	{
		public IncomeRedistributionCalculatorContext(
			Dictionary<ResourceType, decimal> originalOverheadMarginAppliedToItems,
			Dictionary<ResourceType, decimal> originalTotalMarginPerResourceType,
			Dictionary<ResourceType, decimal> allocatedMargins,
			Dictionary<ResourceType, decimal> remainingOverheadCost)
		{
			// Assigned by reference, so the builder and every step share these dictionaries and
			// see each other's changes.
			OriginalOverheadMarginAppliedToItems = originalOverheadMarginAppliedToItems;
			OriginalTotalMarginPerResourceType = originalTotalMarginPerResourceType;
			AllocatedMargins = allocatedMargins;
			RemainingOverheadCost = remainingOverheadCost;
			// Seeded with a zero for each type in CommonConstants.NonGroupResourceTypes, so a step
			// can add to an existing key for those types; no other type has an entry.
			RemovedMargin = CommonConstants.NonGroupResourceTypes.ToDictionaryWithCapacity(i => i, _ => decimal.Zero);
			
			// A new dictionary built from the original's pairs, so reducing remaining amounts
			// leaves OriginalOverheadMarginAppliedToItems unchanged.
			RemainingOverheadMarginAppliedToItems = originalOverheadMarginAppliedToItems
				.ToDictionaryWithCapacity(i => i.Key, i => i.Value);
			
			RemainingTotalMarginPerResourceType = originalTotalMarginPerResourceType
				.ToDictionaryWithCapacity(i => i.Key, i => i.Value);
		}

		public Dictionary<ResourceType, decimal> RemovedMargin { get; }
		public Dictionary<ResourceType, decimal> OriginalOverheadMarginAppliedToItems { get; }
		public Dictionary<ResourceType, decimal> OriginalTotalMarginPerResourceType { get; }
		public Dictionary<ResourceType, decimal> AllocatedMargins { get; }
		public Dictionary<ResourceType, decimal> RemainingOverheadCost { get; }
		public Dictionary<ResourceType, decimal> RemainingOverheadMarginAppliedToItems { get; }
		public Dictionary<ResourceType, decimal> RemainingTotalMarginPerResourceType { get; }
	}
}
