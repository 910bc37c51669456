/*
 * Turns the state of a spread calculation, held in an ISpreadCalculatorContext, into project
 * messages added through context.AddProjectMessage. Some public methods scan the context
 * themselves (spread groups, direct, hidden and overhead schedule items, base resource results,
 * project totals) and add one message for each case that meets their condition. Others are thin
 * builders that wrap their arguments into a single message type, and several of these are also
 * called from the scanning code in this class. The injected helpers decide which items are valid
 * for spreading, can carry allocations or have item-specific margins. No method returns a value.
 * The misclose and effective markup checks read ProjectSpreadResult, so they need spread results
 * to be present in the context before they run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.ProjectMessageCreator
{
    public class SpreadCalculatorProjectMessageCreator : ISpreadCalculatorProjectMessageCreator
    {
        /// <summary>
        /// Decides whether an overhead or hidden item may have allocations configured, may be
        /// allocated, and whether its allocations count as valid; used by the non-root and
        /// invalid-allocation scans.
        /// </summary>
        private readonly Helpers.ISpreadAllocationHelpers _spreadAllocationHelpers;
        /// <summary>
        /// Supplies the ids of items with an override or extra margin applied at item level, which
        /// are checked against spread group membership.
        /// </summary>
        private readonly SpecificMargin.ISpreadSpecificMarginCalculator _spreadSpecificMarginItemCalculator;
        /// <summary>
        /// Supplies the sets of item ids treated as valid for spreading, both overall and within
        /// spread groups.
        /// </summary>
        private readonly Helpers.ISpreadItemSelectionHelpers _spreadItemSelectionHelpers;

        public SpreadCalculatorProjectMessageCreator(
            Helpers.ISpreadAllocationHelpers spreadAllocationHelpers,
            SpecificMargin.ISpreadSpecificMarginCalculator spreadSpecificMarginItemCalculator,
            Helpers.ISpreadItemSelectionHelpers spreadItemSelectionHelpers)
        {
            _spreadAllocationHelpers = spreadAllocationHelpers;
            _spreadSpecificMarginItemCalculator = spreadSpecificMarginItemCalculator;
            _spreadItemSelectionHelpers = spreadItemSelectionHelpers;
        }

        /// <summary>
        /// Adds one message per given item id, naming the first spread group whose assigned ids
        /// contain that item. The ids come in already filtered to assigned items, so each one
        /// should have a group and a matching entry in DirectCostScheduleItemsById.
        /// </summary>
        private void GenerateInvalidSpecificMarginMessages(ISpreadCalculatorContext context, Guid[] itemIdsInASpreadGroupWithItemSpecificMargin)
        {
            // Maps each item id to the first matching group; callers pass a distinct array, so
            // ToDictionary sees no duplicate keys.
            var spreadGroupsByItemId = itemIdsInASpreadGroupWithItemSpecificMargin.ToDictionary(k => k, v => context.SpreadGroups.FirstOrDefault(g => g.AssignedDirectCostScheduleIds.Contains(v)));

            foreach (var spreadGroupByItemId in spreadGroupsByItemId)
            {
                var scheduleItem = context.DirectCostScheduleItemsById[spreadGroupByItemId.Key];

                context.AddProjectMessage(new ProjectMessageTypes.Spreading.SpreadCalcInvalidSpecificMarginForItemInSpreadGroupProjectMessage(scheduleItem.LineNumber, $"Direct Line Number {scheduleItem.LineNumber}", spreadGroupByItemId.Value.Name, spreadGroupByItemId.Key));
            }
        }

        public void GenerateSpreadMessagesForInvalidSpecificMarginForItemInSpreadGroup(ISpreadCalculatorContext context)
        {
            // Distinct ids of every direct item assigned to any spread group; an item in two
            // groups appears once here.
            var assignedDirectCostItemsIds = context.SpreadGroups.SelectMany(g => g.AssignedDirectCostScheduleIds).Distinct().ToArray();

            // Only margins applied to the item itself (ApplyMarginToItemType.Item) are checked
            // here.
            var itemsWithOverrideMarginAppliedToItem = _spreadSpecificMarginItemCalculator.GetIdsForItemsWithOverrideMargin(context, Enums.ApplyMarginToItemType.Item);
            var itemsWithExtraMarginAppliedToItem = _spreadSpecificMarginItemCalculator.GetIdsForItemsWithExtraMargin(context, Enums.ApplyMarginToItemType.Item);

            // The extra and override sets are handled separately, so an item that is in a group
            // and has both kinds of margin gets two messages, one from each call below.
            var assignedDirectCostItemIdsWithExtraMarginAppliedToItem = assignedDirectCostItemsIds.Where(i => itemsWithExtraMarginAppliedToItem.Contains(i)).ToArray();
            var assignedDirectCostItemIdsWithOverrideMarginAppliedToItem = assignedDirectCostItemsIds.Where(i => itemsWithOverrideMarginAppliedToItem.Contains(i)).ToArray();

            // The Any guards skip the helper call entirely when no grouped item carries that kind
            // of margin.
            if (assignedDirectCostItemIdsWithExtraMarginAppliedToItem.Any())
            {
                GenerateInvalidSpecificMarginMessages(context, assignedDirectCostItemIdsWithExtraMarginAppliedToItem);
            }

            if (assignedDirectCostItemIdsWithOverrideMarginAppliedToItem.Any())
            {
                GenerateInvalidSpecificMarginMessages(context, assignedDirectCostItemIdsWithOverrideMarginAppliedToItem);
            }
        }

        /// <summary>
        /// Reports each direct item that is assigned to a spread group but is not in the helper's
        /// set of valid grouped item ids, naming the group it is reported against.
        /// </summary>
        public void GenerateMessagesForInvalidItemsInSpreadGroups(ISpreadCalculatorContext context)
        {
            // An item assigned to more than one spread group is reported against the first group
            // only.
            var spreadGroupNameByAssignedItemId = context.SpreadGroups.SelectMany(sg => sg.AssignedDirectCostScheduleIds.Select(dc => new { SpreadGroup = sg.Name, ItemId = dc })).GroupBy(i => i.ItemId).ToDictionary(g => g.Key, g => g.First().SpreadGroup);

            // The set of grouped items the spread will actually use; anything grouped but missing
            // from it is reported as invalid.
            var validItemIdsInSpreadGroups = _spreadItemSelectionHelpers.GetValidItemIdsAssignedToSpreadGroups(context);

            // Starts from DirectCostScheduleItemsById, so an assigned id with no schedule item is
            // never reported, and the name lookup below always finds a key.
            var invalidItemsInSpreadGroup = context.DirectCostScheduleItemsById
                .Where(dc => spreadGroupNameByAssignedItemId.ContainsKey(dc.Key))
                .Where(dc => !validItemIdsInSpreadGroups.Contains(dc.Key))
                .ToArray();

            invalidItemsInSpreadGroup.ForEach(dc =>
            {
                context.AddProjectMessage(new ProjectMessageTypes.Spreading.SpreadCalcInvalidItemInSpreadGroupProjectMessage(spreadGroupNameByAssignedItemId[dc.Key], dc.Value.LineNumber, dc.Key));
            });
        }

        /// <summary>
        /// Finds items that are valid for spreading and have a nomination, yet receive none of the
        /// six spread pools, and adds one message per item with its line number.
        /// </summary>
        public void GenerateMessagesForNominatedItemsWithNoSelectedPools(ISpreadCalculatorContext context)
        {
            var validItemIdsForSpread = _spreadItemSelectionHelpers.GetValidSpreadItemIds(context);

            // An item is reported only when all six Receives flags are false; receiving even one
            // pool, such as margin only, keeps it out.
            var nominatedItemsWithNoSpreadApplied = context.DirectCostScheduleItemsById
                .Where(dc => validItemIdsForSpread.Contains(dc.Key))
                .Where(dc => dc.Value.NominationType != Enums.NominationType.None)
                .Where(dc => !dc.Value.ReceivesOverheadSpread
                    && !dc.Value.ReceivesHiddenItemSpread
                    && !dc.Value.ReceivesMarginSpread
                    && !dc.Value.ReceivesPostAdjustmentSpread
                    && !dc.Value.ReceivesPreAdjustmentSpread
                    && !dc.Value.ReceivesRiskAndOpportunitiesSpread)
                .ToArray();

            nominatedItemsWithNoSpreadApplied.ForEach(ini =>
            {
                context.AddProjectMessage(new ProjectMessageTypes.Spreading.SpreadCalcNominationNoPoolsSelectedProjectMessage(ini.Value.LineNumber, $"Direct Line Number {ini.Value.LineNumber}", ini.Key));
            });
        }

        /// <summary>
        /// Same check as the nominated-item method, but for items with no nomination and a locked
        /// sell rate. The NominationType condition makes the two methods report disjoint sets of
        /// items.
        /// </summary>
        public void GenerateMessagesForLockedSellRateItemsWithNoSelectedPools(ISpreadCalculatorContext context)
        {
            var validItemIdsForSpread = _spreadItemSelectionHelpers.GetValidSpreadItemIds(context);

            var lockedSellRItemsWithNoSpreadApplied = context.DirectCostScheduleItemsById
                .Where(dc => validItemIdsForSpread.Contains(dc.Key)
                    && dc.Value.NominationType == Enums.NominationType.None
                    && dc.Value.LockedSellRate.HasValue
                    && (!dc.Value.ReceivesOverheadSpread
                    && !dc.Value.ReceivesHiddenItemSpread
                    && !dc.Value.ReceivesMarginSpread
                    && !dc.Value.ReceivesPostAdjustmentSpread
                    && !dc.Value.ReceivesPreAdjustmentSpread
                    && !dc.Value.ReceivesRiskAndOpportunitiesSpread))
                .ToArray();

            lockedSellRItemsWithNoSpreadApplied.ForEach(ini =>
            {
                context.AddProjectMessage(new ProjectMessageTypes.Spreading.SpreadCalcLockedSellRateNoPoolsSelectedProjectMessage(ini.Value.LineNumber, $"Direct Line Number {ini.Value.LineNumber}", ini.Key));
            });
        }

        /// <summary>
        /// Compares the spread sell total with the project total and reports the difference when
        /// its size exceeds the configured threshold.
        /// </summary>
        public void GenerateMiscloseMessage(ISpreadCalculatorContext context)
        {
            // A missing sell total is treated as zero, so with no spread result the misclose
            // equals minus the project total.
            var sellTotal = context.ProjectSpreadResult.SellTotal.GetValueOrDefault();
            // The project total compared against includes escalation only when escalation is
            // factored into spreading, so both sides are on the same basis.
            var projectTotal = context.IsEscalationFactoredInSpreading
                ? context.ProjectMarginResults.ProjectTotalWithEscalation
                : context.ProjectMarginResults.ProjectTotal;

            var miscloseAmount = sellTotal - projectTotal;
            var miscloseThreshold = context.SpreadCalculatorSettings.MiscloseThreshold;

            // Example: sell 1000.50, project 1000.00, threshold 0.25 gives a misclose of 0.50,
            // which is reported; a sell of 999.50 gives -0.50 and is reported too because of
            // Math.Abs. A difference exactly equal to the threshold is not reported.
            if (Math.Abs(miscloseAmount) > miscloseThreshold)
            {
                context.AddProjectMessage(new ProjectMessageTypes.Spreading.SpreadCalcMiscloseProjectMessage(projectTotal, sellTotal, miscloseAmount, context.ProjectId));
            }
        }

        /// <summary>
        /// Checks each item's effective markup in the spread results against the upper and lower
        /// thresholds in the settings and adds at most one message per item.
        /// </summary>
        public void GenerateEffectiveMarkupThresholdProjectMessages(ISpreadCalculatorContext context)
        {
            var itemSpreadResultsById = context.ProjectSpreadResult.DirectCostScheduleItemSpreadResultsById;

            var upperThreshold = context.SpreadCalculatorSettings.EffectiveMarkupUpperThreshold;
            var lowerThreshold = context.SpreadCalculatorSettings.EffectiveMarkupLowerThreshold;
            var sellTotalRoundToDecimalPlaces = context.SpreadCalculatorSettings.SellTotalRoundToDecimalPlaces;

            foreach (var itemResult in itemSpreadResultsById)
            {
                // Items whose markup could not be calculated are skipped rather than treated as
                // zero.
                if (itemResult.Value.EffectiveMarkup == null)
                {
                    continue;
                }

                var effectiveMarkup = itemResult.Value.EffectiveMarkup.Value;

                // Results with no matching direct schedule item, and summation rows, are skipped;
                // only real direct lines are reported.
                var scheduleItem = context.DirectCostScheduleItemsById.GetValueOrDefault(itemResult.Key);

                if (scheduleItem == null
                    || scheduleItem.IsSummation)
                {
                    continue;
                }

                // The upper bound is tested first and then the loop continues, so an item is never
                // reported against both bounds. Example: upper 0.5 and lower 0 give an upper
                // message for 0.6, a lower one for -0.1, and none for 0.5 or 0. Both comparisons
                // are strict.
                if (effectiveMarkup > upperThreshold)
                {
                    context.AddProjectMessage(new ProjectMessageTypes.Spreading.SpreadEffectiveMarkupUpperThresholdProjectMessage(
                        upperThreshold, effectiveMarkup, scheduleItem.Id, scheduleItem.LineNumber, context.ProjectId, sellTotalRoundToDecimalPlaces));
                    continue;
                }

                if (effectiveMarkup < lowerThreshold)
                {
                    context.AddProjectMessage(new ProjectMessageTypes.Spreading.SpreadEffectiveMarkupLowerThresholdProjectMessage(
                        lowerThreshold, effectiveMarkup, scheduleItem.Id, scheduleItem.LineNumber, context.ProjectId, sellTotalRoundToDecimalPlaces));
                }
            }
        }

        /// <summary>
        /// Reports hidden direct items and overhead items that are weighted by item value, have at
        /// least one direct allocation, and whose TotalPercentageAllocated passes IsNullOrZero.
        /// Their allocations exist but carry no share.
        /// </summary>
        public void GenerateSpreadMessagesForSpreadAllocationsOnItemValueWithZeroPercentAllocated(ISpreadCalculatorContext context)
        {
            Func<IScheduleItemForSpreadCalculations, bool> allocatedByItemValueWithZeroAllocation = (i) => i.ItemWeighting == Enums.CostScheduleItemWeighting.ItemValue
                && i.TotalPercentageAllocated.IsNullOrZero()
                && i.DirectCostScheduleAllocations.Any();

            // Only hidden direct items are checked here; visible direct items are not selected
            // even if they match the predicate.
            context.DirectCostScheduleItemsById
                .Where(i => i.Value.IsHidden
                        && allocatedByItemValueWithZeroAllocation(i.Value))
                .ToArray()
                .ForEach((item) =>
                {
                    context.AddProjectMessage(new ProjectMessageTypes.Spreading.SpreadCalcSpreadAllocToDirectItemsByItemValueZeroAllocatedProjectMessage("Hidden Line", item.Value.LineNumber, item.Key));
                });

            // Overhead items are checked without any hidden filter, and the label passed to the
            // message tells the two sources apart.
            context.OverheadCostScheduleItemsById
                .Where(i => allocatedByItemValueWithZeroAllocation(i.Value))
                .ToArray()
                .ForEach((item) =>
                {
                    context.AddProjectMessage(new ProjectMessageTypes.Spreading.SpreadCalcSpreadAllocToDirectItemsByItemValueZeroAllocatedProjectMessage("Overhead Line", item.Value.LineNumber, item.Key));
                });
        }

        /// <summary>
        /// Reports hidden and overhead items that are not root items but still hold valid
        /// allocations. Validity is judged by the allocation helper against the direct items, the
        /// grouped ids and whether the target receives the matching pool.
        /// </summary>
        public void GenerateSpreadMessagesForNonRootItemsWithSpreadAllocations(ISpreadCalculatorContext context)
        {
            // A HashSet, so the helper's membership checks on grouped ids are cheap.
            var directItemIdsInSpreadGroups = context.SpreadGroups.SelectMany(sg => sg.AssignedDirectCostScheduleIds).Distinct().ToHashSet();

            // For hidden items, the allocation target must receive hidden item spread to count;
            // the message names the hidden item pool's specific allocation pool.
            context.HiddenDirectCostScheduleItemsById
                .Where(i =>
                    _spreadAllocationHelpers.ItemCanHaveAllocationsConfigured(i.Value)
                    && !i.Value.IsRoot
                    && _spreadAllocationHelpers.ItemHasValidAllocations(i.Value, context.DirectCostScheduleItemsById, directItemIdsInSpreadGroups, (item) => item.ReceivesHiddenItemSpread))
                .ToArray()
                .ForEach((item) =>
                {
                    context.AddProjectMessage(new ProjectMessageTypes.Spreading.SpreadCalcSpreadAllocFromOverheadChildItemsProjectMessage(context.Pools.HiddenItem.SpecificAllocationPool.Name, item.Value.LineNumber, item.Key));
                });

            // Same rule for overhead items, judged against ReceivesOverheadSpread and named after
            // the overhead pool's specific allocation pool.
            context.OverheadCostScheduleItemsById
                .Where(i => _spreadAllocationHelpers.ItemCanHaveAllocationsConfigured(i.Value)
                    && !i.Value.IsRoot
                    && _spreadAllocationHelpers.ItemHasValidAllocations(i.Value, context.DirectCostScheduleItemsById, directItemIdsInSpreadGroups, (item) => item.ReceivesOverheadSpread))
                .ToArray()
                .ForEach((item) =>
                {
                    context.AddProjectMessage(new ProjectMessageTypes.Spreading.SpreadCalcSpreadAllocFromOverheadChildItemsProjectMessage(context.Pools.Overhead.SpecificAllocationPool.Name, item.Value.LineNumber, item.Key));
                });
        }

        /// <summary>
        /// Adds one message per spread group that contains hidden direct items, carrying the count
        /// of them; groups with none produce nothing.
        /// </summary>
        public void GenerateSpreadMessagesForHiddenScheduleItemsInASpreadGroup(ISpreadCalculatorContext context)
        {
            var hiddenScheduleItems = context.HiddenDirectCostScheduleItemsById;

            foreach (var spreadGroup in context.SpreadGroups)
            {
                // Counts the group's assigned ids that are keys of the hidden items map; an id
                // listed twice in the same group is counted twice.
                var totalHiddenItemsInSpreadGroup = spreadGroup.AssignedDirectCostScheduleIds.Count(i => hiddenScheduleItems.Any(h => h.Key == i));

                if (totalHiddenItemsInSpreadGroup > 0)
                {
                    GenerateIgnoreHiddenItemsInSpreadGroupMessage(context, spreadGroup.Id, spreadGroup.Name, totalHiddenItemsInSpreadGroup);
                }
            }
        }

        /// <summary>
        /// Reports base resources whose margin per unit would be negative when their sell rate is
        /// used, unless sell rates are ignored by the settings.
        /// </summary>
        public void GenerateSpreadMessagesForResourcesWithSellRatesSmallerThanResourceRate(ISpreadCalculatorContext context)
        {
            // In IgnoreSellRates mode sell rates play no part in the spread, so no resource is
            // checked.
            if (context.SpreadCalculatorSettings.CalculateResourceSellRateType == Enums.CalculateResourceSellRateMode.IgnoreSellRates)
            {
                return;
            }

            // A resource is skipped when any existing project message already has its name as
            // EntityName. The query is deferred, so this check runs for each resource as the loop
            // reaches it, not once up front.
            var resourcesWithANegativeMargin = context.BaseResourceCalculationResults
                .Where(r => r.MarginPerUnitIfUsingSellRate < 0)
                .Where(calculatedResource => context.ProjectMessages.All(pm => pm.EntityName != calculatedResource.Name));
            foreach (var resource in resourcesWithANegativeMargin)
            {
                context.AddProjectMessage(new ProjectMessageTypes.BaseResource.ResourceSellRateSmallerThanResourceRateProjectMessage(resource.Name, resource.Id));
            }
        }

        /// <summary>
        /// The builders from here down add a single message of their type from the given arguments
        /// without any checks; the scanning methods decide when they apply.
        /// </summary>
        public void GenerateInvalidAllocationsMessage(ISpreadCalculatorContext context, int itemLineNumber, string allocationTypeName, Guid directEntityId)
        {
            context.AddProjectMessage(new ProjectMessageTypes.Spreading.SpreadCalcInvalidSpreadAllocationNotReceivePoolCostsProjectMessage(itemLineNumber, allocationTypeName, directEntityId));
        }

        public void GenerateAllocationForDirectItemWithNominationMessage(ISpreadCalculatorContext context, string allocationType, int overheadLineNumber, int directLineNumber, Guid directEntityId, Guid overheadItemId)
        {
            context.AddProjectMessage(new ProjectMessageTypes.Spreading.SpreadCalcSpreadAllocToDirectItemsWithNominationsProjectMessage(
                allocationType,
                overheadLineNumber,
                directLineNumber,
                overheadItemId,
                directEntityId,
                context.ProjectId));
        }

        public void GenerateAllocationForDirectItemWithinASpreadPoolMessage(ISpreadCalculatorContext context, string allocationType, int overheadLineNumber, int directLineNumber, Guid directEntityId, Guid overheadItemId)
        {
            context.AddProjectMessage(new ProjectMessageTypes.Spreading.SpreadCalcSpreadAllocToDirectItemsInSpreadGroupProjectMessage(
                allocationType,
                overheadLineNumber,
                directLineNumber,
                overheadItemId,
                directEntityId,
                context.ProjectId));
        }

        /// <summary>
        /// The allocating item's id is passed both as the overhead item id and in the final
        /// position of the message.
        /// </summary>
        public void GenerateExcludedItemWithSpreadAllocationMessage(ISpreadCalculatorContext context, string allocationType, int overheadLineNumber, int directLineNumber, Guid directEntityId, Guid overheadItemId)
        {
            context.AddProjectMessage(new ProjectMessageTypes.Spreading.SpreadCalcExcludedItemWithSpreadAllocationProjectMessage(
                allocationType,
                overheadLineNumber,
                directLineNumber,
                overheadItemId,
                directEntityId,
                overheadItemId));
        }

        /// <summary>
        /// Checks every allocation made by hidden direct items and overhead items that can be
        /// allocated, and emits a message for each rule the target direct item breaks.
        /// </summary>
        public void GenerateSpreadMessagesForInvalidItemsThatAreBeingAllocatedTo(ISpreadCalculatorContext context)
        {
            // Both lookups are built once and reused for every allocation checked below.
            var directItemIdsInSpreadGroups = context.SpreadGroups.SelectMany(sg => sg.AssignedDirectCostScheduleIds).Distinct().ToHashSet();

            var directItemIdsThatAreHidden = context.HiddenDirectCostScheduleItemsById.Select(i => i.Key).ToArray();

            // Each allocation key is a direct item id; the predicate and pool name tell the shared
            // checker which pool this item allocates from.
            context.HiddenDirectCostScheduleItemsById
                .Where(i => _spreadAllocationHelpers.ItemCanBeAllocated(i.Value) && i.Value.DirectCostScheduleAllocations.Any())
                .ForEach(hi =>
                 {
                     hi.Value.DirectCostScheduleAllocations.ForEach(dcsa =>
                     {
                         CreateInvalidAllocationMessagesForItem(context, hi.Value, dcsa.Key, (item) => item.ReceivesHiddenItemSpread, context.DirectCostScheduleItemsById,
                             context.Pools.HiddenItem.SpecificAllocationPool.Name, directItemIdsInSpreadGroups, directItemIdsThatAreHidden);
                     });
                 });

            // The overhead pass is the same as the hidden pass, but checks ReceivesOverheadSpread
            // and uses the overhead pool name.
            context.OverheadCostScheduleItemsById
                .Where(i => _spreadAllocationHelpers.ItemCanBeAllocated(i.Value) && i.Value.DirectCostScheduleAllocations.Any())
                .ForEach(hi =>
                {
                    hi.Value.DirectCostScheduleAllocations.ForEach((dcsa) =>
                    {
                        CreateInvalidAllocationMessagesForItem(context, hi.Value, dcsa.Key, (item) => item.ReceivesOverheadSpread, context.DirectCostScheduleItemsById,
                            context.Pools.Overhead.SpecificAllocationPool.Name, directItemIdsInSpreadGroups, directItemIdsThatAreHidden);
                    });
                });
        }

        /// <summary>
        /// Runs a series of independent checks on one allocation target, so a single allocation can
        /// add several messages. Precondition: itemId must be a key of the direct items map, or the
        /// indexer throws.
        /// </summary>
        private void CreateInvalidAllocationMessagesForItem(ISpreadCalculatorContext context, IScheduleItemForSpreadCalculations itemWithAllocation, Guid itemId, Func<IDirectScheduleItemForSpreadCalculations, bool> receivesSpreadPool,
            IDictionary<Guid, IDirectScheduleItemForSpreadCalculations> directCostScheduleItemsById, string poolName, HashSet<Guid> directItemIdsInSpreadGroups, Guid[] directItemIdsThatAreHidden)
        {
            var directItem = directCostScheduleItemsById[itemId];

            // The target does not receive the pool being allocated from, so the allocated cost has
            // nowhere to land.
            if (!receivesSpreadPool(directItem))
            {
                GenerateInvalidAllocationsMessage(context, directItem.LineNumber, poolName, directItem.Id);
            }

            // The target is already in a spread group.
            if (directItemIdsInSpreadGroups.Contains(itemId))
            {
                GenerateAllocationForDirectItemWithinASpreadPoolMessage(context, poolName, itemWithAllocation.LineNumber, directItem.LineNumber, directItem.Id, itemWithAllocation.Id);
            }

            if (directItem.ExcludedFromProject)
            {
                GenerateExcludedItemWithSpreadAllocationMessage(context, poolName, itemWithAllocation.LineNumber, directItem.LineNumber, directItem.Id, itemWithAllocation.Id);
            }

            // Allocations are expected to target root direct items; a child target gets its own
            // message.
            if (!directItem.IsRoot)
            {
                GenerateOverheadAllocationForChildDirectItemMessage(context, poolName, itemWithAllocation.LineNumber, directItem.LineNumber, directItem.Id, itemWithAllocation.Id);
            }

            // The count covers every hidden target of the allocating item, not only this one; for
            // example, an item allocating to two hidden lines reports a total of 2.
            if (directItem.IsHidden)
            {
                var totalHiddenAllocations = itemWithAllocation.DirectCostScheduleAllocations.Count(a => directItemIdsThatAreHidden.Contains(a.Key));
                GenerateIgnoredHiddenItemOverheadAllocationsMessage(context, poolName, itemWithAllocation.LineNumber, totalHiddenAllocations, itemWithAllocation.Id);
            }

            // A non-standard mode is flagged unless the item contributes through a formula.
            if (directItem.Mode != Enums.CostScheduleItemMode.Standard && !directItem.IsContributingFormula)
            {
                GenerateSpreadAllocationToNonContributingDirectCostItemMessage(context, poolName, itemWithAllocation.LineNumber, directItem.LineNumber, itemWithAllocation.Id, directItem.Id);
            }

            if (directItem.ItemType != Enums.CostScheduleItemType.Contributing)
            {
                GenerateSpreadAllocationToNonContributingDirectCostItemMessage(context, poolName, itemWithAllocation.LineNumber, directItem.LineNumber, itemWithAllocation.Id, directItem.Id);
            }

            // Nominated items and items with a locked sell rate are reported with the same message
            // type.
            if (directItem.NominationType != Enums.NominationType.None || directItem.LockedSellRate.HasValue)
            {
                GenerateAllocationForDirectItemWithNominationMessage(context, poolName, itemWithAllocation.LineNumber, directItem.LineNumber, directItem.Id, itemWithAllocation.Id);
            }
        }

        public void GenerateSpreadAllocationToNonContributingDirectCostItemMessage(ISpreadCalculatorContext context, string allocationType, int allocatedLineNumber, int directLineNumber, Guid directEntityId, Guid allocatedId)
        {
            context.AddProjectMessage(new ProjectMessageTypes.Spreading.SpreadCalcSpreadAllocToNonContributingDirectCostItemProjectMessage(
                allocationType,
                allocatedLineNumber,
                directLineNumber,
                directEntityId,
                allocatedId,
                context.ProjectId));
        }

        public void GenerateOverheadAllocationForChildDirectItemMessage(ISpreadCalculatorContext context, string allocationType, int overheadLineNumber, int directLineNumber, Guid directItemId, Guid overheadItemId)
        {
            context.AddProjectMessage(new ProjectMessageTypes.Spreading.SpreadCalcSpreadAllocToDirectChildItemsProjectMessage(
                allocationType,
                overheadLineNumber,
                directLineNumber,
                overheadItemId,
                directItemId,
                overheadItemId));
        }

        public void GenerateIgnoredHiddenItemOverheadAllocationsMessage(ISpreadCalculatorContext context, string allocationType, int lineNumber, int totalHiddenAllocations, Guid scheduleItemId)
        {
            context.AddProjectMessage(new ProjectMessageTypes.Spreading.IgnoredHiddenDirectItemOverheadAllocationsProjectMessage(
                allocationType,
                lineNumber,
                totalHiddenAllocations,
                scheduleItemId));
        }

        public void GenerateIgnoreHiddenItemsInSpreadGroupMessage(ISpreadCalculatorContext context, Guid spreadGroupId, string name, int totalHiddenItemsInSpreadGroup)
        {
            context.AddProjectMessage(new ProjectMessageTypes.Spreading.IgnoredHiddenDirectItemInSpreadGroupProjectMessage(
                name,
                spreadGroupId,
                totalHiddenItemsInSpreadGroup));
        }

        public void GenerateMarginFromResourceSellRatesMessage(ISpreadCalculatorContext context, IDirectScheduleItemForSpreadCalculations item, bool isSpreadGroup)
        {
            context.AddProjectMessage(new ProjectMessageTypes.Spreading.SpreadCalcItemReceivingNoMarginWithResourcesWithSellRatesProjectMessage(
                item.LineNumber,
                item.Name,
                isSpreadGroup,
                item.Id));
        }

        public void GenerateSpreadExceptionMessage(ISpreadCalculatorContext context, string exceptionMessage)
        {
            context.AddProjectMessage(new ProjectMessageTypes.Spreading.SpreadCalculationExceptionProjectMessage(
                exceptionMessage,
                context.ProjectId));
        }

        /// <summary>
        /// Builds one message listing each resource type that still needs re-allocation, or adds
        /// nothing when there are none.
        /// </summary>
        public void GenerateResourceTypesAllocatedToAlternativeResourceTypesMessage(ISpreadCalculatorContext context, string poolName, Dictionary<Enums.ResourceType, decimal?> typesNeedingReAllocation)
        {
            // Entries whose value fails IsNotNullOrZero are dropped. Each remaining entry becomes
            // the enum member name followed by its value in brackets, formatted to the sell total
            // decimal places.
            var listStrings = typesNeedingReAllocation
                .Where(t => t.Value.IsNotNullOrZero())
                .Select(t => $"{t.Key} ({t.Value.RoundAndToString(context.SpreadCalculatorSettings.SellTotalRoundToDecimalPlaces, false, true)})")
                .ToArray();

            // When every entry was dropped there is nothing to report, so no empty message is
            // added.
            if (listStrings.IsNullOrEmpty())
            {
                return;
            }

            // The entries are joined with a space followed by a newline, so each resource type
            // appears on its own line in the message.
            context.AddProjectMessage(new ProjectMessageTypes.Spreading.SpreadCalcResourceTypesAllocatedToAlternativeResourceTypesProjectMessage(
                poolName, string.Join($" {Environment.NewLine}", listStrings), context.ProjectId));
        }
    }
}
