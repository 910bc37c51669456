using System;
using System.Collections.Generic;
using System.Linq;

using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators
{
    /// <summary>
    /// Splits direct items with their own margin into those that keep it and those inside a spread
    /// group, which are reported as invalid instead.
    /// </summary>
    public class SpreadItemResolver : ISpreadItemResolver
    {
        private readonly ISpreadCalculatorProjectMessageCreator _spreadCalculatorProjectMessageCreator;

        /// <summary>
        /// The message creator is the only dependency and receives the ids of grouped items that
        /// carry their own margin.
        /// </summary>
        public SpreadItemResolver(ISpreadCalculatorProjectMessageCreator spreadCalculatorProjectMessageCreator)
        {
            _spreadCalculatorProjectMessageCreator = spreadCalculatorProjectMessageCreator;
        }

        /// <summary>
        /// Find all items with extra margin in the spread group
        /// Scenario:
        ///     Group consisting of items A & B, and C, which has an extra margin of 25%,
        /// Expected result:
        ///     Group consisting of items A & B should take extra margin to create a total dgroup margin consisting of the (Abundle price * C bundle qty )*25%
        /// </summary>
        /// <param name="context">The spread calculator context</param>
        public IDictionary<Guid, Dictionary<ResourceType, decimal?>> ResolveItemsWithExtraMargin(SpreadCalculatorContext context)
        {
            // Linq to support the unlikely event that an item appears more then once in a group
            var itemIdsInASpreadGroupWithItemSpecificMargin = context.SpreadGroupItems
                .SelectMany(g => g.GroupCostSchedule
                    .Select(i => i.Id))
                .Distinct()
                .Where(i => context.ProjectMarginResults.ResourceTypeMarginResults
                    .Any(rt => rt.Value.DirectItemsExtraMargin != null
                        && rt.Value.DirectItemsExtraMargin.ContainsKey(i)
                        && rt.Value.DirectItemsExtraMargin[i].ApplyToItemType == ApplyMarginToItemType.Item
                        && rt.Value.DirectItemsExtraMargin[i].MarginTotal != decimal.Zero))
                .ToArray();

            // Grouped items are only reported here; they are also left out of the result below, so
            // a grouped item never gets a direct margin.
            if (itemIdsInASpreadGroupWithItemSpecificMargin.Any())
                _spreadCalculatorProjectMessageCreator.GenerateInvalidSpecificMarginMessages(context, itemIdsInASpreadGroupWithItemSpecificMargin);

            // Linq to support the unlikely event that an item appears in more then one resource margin
            var items = context.ProjectMarginResults.ResourceTypeMarginResults
                .Where(r => r.Value.DirectItemsExtraMargin != null)
                .SelectMany(r => r.Value.DirectItemsExtraMargin
                    .Where(k => !itemIdsInASpreadGroupWithItemSpecificMargin.Contains(k.Key) && k.Value.ApplyToItemType == ApplyMarginToItemType.Item)
                    .Select(k => k.Key))
                .Distinct()
                .ToArray();

            // Keys are the distinct item ids, so ToDictionary cannot throw on duplicates; each
            // inner dictionary has one entry per resource type in ResourceTypeMarginResults, null
            // where that type has no extra margin for the item.
            return items.ToDictionary<Guid, Guid, Dictionary<ResourceType, decimal?>>(
                k => k,
                v => context.ProjectMarginResults.ResourceTypeMarginResults
                    .ToDictionary(
                        r => r.Key,
                        s => s.Value.DirectItemsExtraMargin != null && s.Value.DirectItemsExtraMargin.ContainsKey(v)
                            ? new decimal?(s.Value.DirectItemsExtraMargin[v].MarginTotal)
                            : (decimal?)null));
        }

        /// <summary>
        /// Find all direct items with spetific margin overrides
        /// </summary>
        /// <param name="context">The spread calculator context</param>
        public IDictionary<Guid, Dictionary<ResourceType, decimal?>> ResolveItemsWithOverrideMargin(SpreadCalculatorContext context)
        {
            // Linq to support the unlikely event that an item appears more then once in a group
            var itemIdsInASpreadGroupWithItemSpecificMargin = context.SpreadGroupItems
                .SelectMany(g => g.GroupCostSchedule
                    .Select(i => i.Id))
                .Distinct()
                .Where(i => context.ProjectMarginResults.ResourceTypeMarginResults
                    .Any(rt => rt.Value.DirectItemsOverrideMargin != null
                        && rt.Value.DirectItemsOverrideMargin.ContainsKey(i)))
                .ToArray();

            // Any override on a grouped item is reported, whatever its ApplyToItemType or total,
            // which is a wider test than the extra-margin check above.
            if (itemIdsInASpreadGroupWithItemSpecificMargin.Any())
                _spreadCalculatorProjectMessageCreator.GenerateInvalidSpecificMarginMessages(context, itemIdsInASpreadGroupWithItemSpecificMargin);
                
            // Linq to support the unlikely event that an item appears in more then one resource margin
            var items = context.ProjectMarginResults.ResourceTypeMarginResults
                .Where(r => r.Value.DirectItemsOverrideMargin != null)
                .SelectMany(r => r.Value.DirectItemsOverrideMargin
                    .Where(k => !itemIdsInASpreadGroupWithItemSpecificMargin.Contains(k.Key) && k.Value.ApplyToItemType == ApplyMarginToItemType.Item)
                    .Select(k => k.Key))
                .Distinct()
                .ToArray();            

            // Each item maps every resource type to its override MarginTotal, or null where that
            // type has no override for it. An override of zero stays as zero, unlike the
            // extra-margin path, which ignores zero totals for grouped items.
            return items.ToDictionary<Guid, Guid, Dictionary<ResourceType, decimal?>>(
                k => k,
                v => context.ProjectMarginResults.ResourceTypeMarginResults
                    .ToDictionary(
                        r => r.Key,
                        s => s.Value.DirectItemsOverrideMargin != null && s.Value.DirectItemsOverrideMargin.ContainsKey(v)
                            ? new decimal?(s.Value.DirectItemsOverrideMargin[v].MarginTotal)
                            : (decimal?)null));
        }       
    }
}
