/*
 * Picks which direct cost schedule items take part in spread calculations, reading only the
 * context's items-by-id dictionary and its spread groups. Items assigned to a spread group are
 * kept when they pass a stricter group filter. GetValidSpreadItemIds first computes that group set
 * and removes it from the general selection, so a group-valid item never appears in both results.
 * An item assigned to a group that fails the group filter is not removed, and can still be picked
 * up by the general selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.Helpers
{
    public class SpreadItemSelectionHelpers : ISpreadItemSelectionHelpers
    {
        public Guid[] GetValidSpreadItemIds(ISpreadCalculatorContext context)
        {
            var validItemIdsInSpreadGroups = GetValidItemIdsAssignedToSpreadGroups(context);
            // General selection keeps visible, included root items with a nonzero quantity, but
            // also lets text-only items through at zero quantity. For example, a text-only item
            // with quantity 0 passes, while any other mode with quantity 0 is dropped.
            return context.DirectCostScheduleItemsById
                .Where(dci => dci.Value.IsRoot
                    && dci.Value.IsIncluded
                    && !dci.Value.IsHidden
                    && ((dci.Value.Quantity != decimal.Zero || dci.Value.Mode == CostScheduleItemMode.TextOnly))
                    && !validItemIdsInSpreadGroups.Contains(dci.Key))
                .Select(dc => dc.Key)
                .ToArray();
        }

        public Guid[] GetValidItemIdsAssignedToSpreadGroups(ISpreadCalculatorContext context)
        {
            // Flattens the assigned ids of every group into one set, so an id assigned to several
            // groups is matched only once.
            var scheduleIdsAssignedToGroups = context.SpreadGroups
                .SelectMany(sg => sg.AssignedDirectCostScheduleIds)
                .Distinct()
                .ToHashSet();
            return context.DirectCostScheduleItemsById.Where(dc => scheduleIdsAssignedToGroups.Contains(dc.Key))
                .Where(ValidGroupItemsSelection)
                .Select(dc => dc.Key)
                .ToArray();
        }

        /// <summary>
        /// Same selection as above but limited to the given group's own assigned ids.
        /// </summary>
        public Guid[] GetValidItemIdsAssignedToASpreadGroups(ISpreadCalculatorContext context, Domain.Entities.SpreadGroupsAggregate.ISpreadGroup spreadGroup)
        {
            var scheduleIdsAssignedToGroups = spreadGroup.AssignedDirectCostScheduleIds.ToHashSet();
            return context.DirectCostScheduleItemsById.Where(dc => scheduleIdsAssignedToGroups.Contains(dc.Key))
                .Where(ValidGroupItemsSelection)
                .Select(dc => dc.Key)
                .ToArray();
        }

        /// <summary>
        /// Group eligibility is stricter than the general filter: the item must have no locked sell
        /// rate and no nomination, and text-only or zero-quantity items are always excluded.
        /// </summary>
        private Func<KeyValuePair<Guid, IDirectScheduleItemForSpreadCalculations>, bool> ValidGroupItemsSelection
            => (dc) => !dc.Value.LockedSellRate.HasValue
                     && dc.Value.NominationType == NominationType.None
                     && dc.Value.IsRoot
                     && !dc.Value.IsHidden
                     && dc.Value.Mode != CostScheduleItemMode.TextOnly
                     && dc.Value.IsIncluded
                     && dc.Value.Quantity != decimal.Zero
                     && dc.Value.Mode != CostScheduleItemMode.TextOnly;
    }
}
