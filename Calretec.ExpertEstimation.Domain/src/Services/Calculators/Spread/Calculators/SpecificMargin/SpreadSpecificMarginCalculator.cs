/*
 * Finds direct schedule items that have their own item-level extra or override margin and that no
 * spread group has claimed, then reports each one's margin per resource type. Each resolve method
 * gathers the ids assigned to any spread group and asks the matching id lookup for ids whose
 * margin applies to ApplyMarginToItemType.Item. It then drops the spread-group ids and reads
 * totals from context.ProjectMarginResults.ResourceTypeMarginResults. The id lookups flatten the
 * per-resource-type dictionaries, so an id can appear once for each resource type.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using System.Linq;
using Calretec.ExpertEstimation.Enums;


namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpecificMargin
{
    public class SpreadSpecificMarginCalculator : ISpreadSpecificMarginCalculator
    {
        public IDictionary<Guid, Dictionary<ResourceType, decimal?>> ResolveValidItemsWithExtraMarginAppliedToItem(ISpreadCalculatorContext context)
        {
            // Ids held by at least one spread group; an item in any group is left out of the
            // result even when it has its own margin.
            var spreadGroupContributingItemIds = context.SpreadGroups.SelectMany(g => g.AssignedDirectCostScheduleIds).Distinct().ToArray();

            var idsForItemsWithExtraMargin = GetIdsForItemsWithExtraMargin(context, ApplyMarginToItemType.Item);

            // Except yields each remaining id once, so repeats of an id from several resource
            // types collapse here.
            var validItemIds = idsForItemsWithExtraMargin.Except(spreadGroupContributingItemIds).ToArray();

            // For each kept id, this builds one entry per resource-type result, holding that
            // type's extra margin total, or null when that type has no entry for the id.
            var result = context.ProjectMarginResults.ResourceTypeMarginResults
                .Where(r => r.Value.DirectItemsExtraMargin != null)
                .SelectMany(r => r.Value.DirectItemsExtraMargin.Keys)
                .Distinct()
                .Where(r => validItemIds.Contains(r))
                .ToArray()
                .ToDictionary(k => k,
                              v => context.ProjectMarginResults.ResourceTypeMarginResults
                                  .ToDictionary(r => r.Key,
                                                s => s.Value.DirectItemsExtraMargin != null && s.Value.DirectItemsExtraMargin.ContainsKey(v)
                                                    ? new decimal?(s.Value.DirectItemsExtraMargin[v].MarginTotal)
                                                    : null));

            // Example: suppose an item is kept because type X has extra margin 5, type Y has an
            // entry of 0 and type Z has none. It maps to {X: 5, Y: 0, Z: null}, so a zero entry is
            // reported as 0, not null.
            return result;
        }

        /// <summary>
        /// Follows the same steps as the extra-margin version, but the ids come from the override
        /// lookup. That lookup keeps zero totals, so an item whose only override is 0 is still
        /// returned.
        /// </summary>
        public IDictionary<Guid, Dictionary<ResourceType, decimal?>> ResolveValidItemsWithOverrideMarginAppliedToItem(ISpreadCalculatorContext context)
        {
            var spreadGroupContributingItemIds = context.SpreadGroups.SelectMany(g => g.AssignedDirectCostScheduleIds).Distinct().ToArray();

            var idsForItemsWithOverrideMargin = GetIdsForItemsWithOverrideMargin(context, ApplyMarginToItemType.Item);

            var validItemIds = idsForItemsWithOverrideMargin.Except(spreadGroupContributingItemIds).ToArray();

            // For each kept id, this builds one value per resource type from
            // DirectItemsOverrideMargin, or null when a type has no entry for the id.
            var result = context.ProjectMarginResults.ResourceTypeMarginResults
                .Where(r => r.Value.DirectItemsOverrideMargin != null)
                .SelectMany(r => r.Value.DirectItemsOverrideMargin.Keys)
                .Distinct()
                .Where(r => validItemIds.Contains(r))
                .ToArray()
                .ToDictionary(k => k,
                              v => context.ProjectMarginResults.ResourceTypeMarginResults
                                  .ToDictionary(r => r.Key,
                                                s => s.Value.DirectItemsOverrideMargin != null && s.Value.DirectItemsOverrideMargin.ContainsKey(v)
                                                    ? new decimal?(s.Value.DirectItemsOverrideMargin[v].MarginTotal)
                                                    : null));

            return result;
        }

        /// <summary>
        /// Keeps ids whose extra margin targets the given item type and whose total is nonzero, so
        /// a zero total counts as no extra margin. Resource types without an extra-margin
        /// dictionary are skipped, and an id that qualifies under two types is listed twice.
        /// </summary>
        public IEnumerable<Guid> GetIdsForItemsWithExtraMargin(ISpreadCalculatorContext context, ApplyMarginToItemType applyMarginToItemType)
        {
            var itemsWithExtraMargin = context.ProjectMarginResults
                .ResourceTypeMarginResults
                .Where(rt => rt.Value.DirectItemsExtraMargin != null)
                .SelectMany(r => r.Value.DirectItemsExtraMargin)
                .Where(r => r.Value.ApplyToItemType == applyMarginToItemType && r.Value.MarginTotal != 0m)
                .Select(r => r.Key)
                .ToArray();

            return itemsWithExtraMargin;
        }

        /// <summary>
        /// Unlike the extra-margin lookup, this does not filter on MarginTotal, so a zero override
        /// still counts; ids may repeat once per qualifying resource type.
        /// </summary>
        public IEnumerable<Guid> GetIdsForItemsWithOverrideMargin(ISpreadCalculatorContext context, ApplyMarginToItemType applyMarginToItemType)
        {
            var itemsWithOverrideMargin = context.ProjectMarginResults
                .ResourceTypeMarginResults
                .Where(rt => rt.Value.DirectItemsOverrideMargin != null)
                .SelectMany(r => r.Value.DirectItemsOverrideMargin)
                .Where(r => r.Value.ApplyToItemType == applyMarginToItemType)
                .Select(r => r.Key)
                .ToArray();

            return itemsWithOverrideMargin;
        }
    }
}
