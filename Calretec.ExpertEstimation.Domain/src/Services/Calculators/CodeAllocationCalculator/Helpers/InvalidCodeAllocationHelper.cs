using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Calculators;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.CalculationModels;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces.CodeSets;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Helpers
{
    public class InvalidCodeAllocationHelper : IInvalidCodeAllocationHelper, IAmACodeAllocationCalculatorDependency
    {
        private readonly IScheduleItemHelper _scheduleItemHelper;

        public InvalidCodeAllocationHelper(IScheduleItemHelper scheduleItemHelper)
        {
            _scheduleItemHelper = scheduleItemHelper;
        }

        /// <summary>
        /// Get all schedule item ids that have been hidden on the project (but exists on an applied scale)
        /// </summary>
        /// <remarks>
        /// Because the remove scale feature just marks the project as a "legacy project", there's no way to find out which schedule items were on the project before
        /// using this feature.
        /// As nothing has been removed, we can infer this by checking for any schedule item ids that have resource allocation records for the code but they no longer exist on the project.
        /// </remarks>
        public ISet<Guid> GetInvalidScheduleAllocations(ICodeSetResourceUsageCalculatorContext context, IDirectCostScheduleItem[] directCostItems)
        {
            // Contributing items are those reachable from a root through valid items only. Every
            // other id in the array is treated as no longer on the project.
            ISet<Guid> contributingScheduleItemIds = _scheduleItemHelper.GetContributingItemIds(directCostItems.ToArray());
            HashSet<Guid> invalidScheduleItemIds = directCostItems.Select(i => i.Id).Except(contributingScheduleItemIds).ToHashSet();

            // Returns early so the allocation scan below never runs when every item contributes.
            if (invalidScheduleItemIds.None())
            {
                return new HashSet<Guid>();
            }

            // Checks each non-contributing id against every code's item allocations and cost
            // estimate lines. An id is kept if either allocation list names it, so the result
            // holds only non-contributing ids that still carry allocation records.
            return invalidScheduleItemIds
                .SelectMany(invalidScheduleItemId => context.CodeSet.Items, (invalidScheduleItemId, code) => new { invalidScheduleItemId, code })
                .Where(a => a.code.DirectScheduleItemAllocations.Any(itemAllocation => itemAllocation.ScheduleItemId == a.invalidScheduleItemId)
                    || a.code.DirectCostScheduleCostEstimateLines.Any(costEstAllocation => costEstAllocation.ScheduleItemId == a.invalidScheduleItemId))
                .Select(a => a.invalidScheduleItemId)
                .ToHashSet();
        }

        /// <summary>
        /// Overhead counterpart of the direct cost overload. Here allocations are matched on their
        /// Key rather than on a ScheduleItemId.
        /// </summary>
        public ISet<Guid> GetInvalidScheduleAllocations(ICodeSetResourceUsageCalculatorContext context, IOverheadCostScheduleItem[] overheadCostItems)
        {
            // Same rule as the direct cost overload: valid items reachable from a root contribute,
            // and the rest are candidates.
            ISet<Guid> contributingScheduleItemIds = _scheduleItemHelper.GetContributingItemIds(overheadCostItems);
            HashSet<Guid> invalidScheduleItemIds = overheadCostItems.Select(i => i.Id).Except(contributingScheduleItemIds).ToHashSet();

            if (invalidScheduleItemIds.None())
            {
                return new HashSet<Guid>();
            }

            // Matches on the Key of both overhead allocation collections. Duplicates collapse into
            // the returned set.
            return invalidScheduleItemIds
                .SelectMany(invalidScheduleItemId => context.CodeSet.Items, (invalidScheduleItemId, code) => new { invalidScheduleItemId, code })
                .Where(a => a.code.OverheadCostScheduleItems.Any(itemAllocation => itemAllocation.Key == a.invalidScheduleItemId)
                    || a.code.OverheadCostScheduleCostEstimateLines.Any(costEstAllocation => costEstAllocation.Key == a.invalidScheduleItemId))
                .Select(a => a.invalidScheduleItemId)
                .ToHashSet();
        }
    }
}
