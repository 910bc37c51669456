/*
 * Turns conditions found during a spread calculation into project messages. Each method appends
 * one or more message objects to the ProjectMessages list of the SpreadCalculatorContext it is
 * given. Most methods are thin wrappers that pass their arguments, plus the context's ProjectId,
 * to a message constructor; a few first inspect the context to decide which messages to add. The
 * hidden-item scan reuses the spread-group message method. The sell-rate check reads the messages
 * already held in the context to avoid repeats, so the order in which callers invoke these methods
 * affects what gets added.
 */
using System.Linq;
using System;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.ProjectMessageTypes.Spreading;
using Calretec.ExpertEstimation.ProjectMessageTypes.BaseResource;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators
{
    public class SpreadCalculatorProjectMessageCreator : ISpreadCalculatorProjectMessageCreator
    {
        /// <summary>
        /// Adds one message per item id, naming the item and the spread group that contains it;
        /// unlike the other messages, this one carries the item id rather than the project id.
        /// </summary>
        public void GenerateInvalidSpecificMarginMessages(SpreadCalculatorContext context, Guid[] itemIdsInASpreadGroupWithItemSpecificMargin)
        {
            // Maps each id to the first spread group whose cost schedule contains an item with
            // that id; ToDictionary throws if the same id appears twice in the input.
            var itemIdsAndGroupItems = itemIdsInASpreadGroupWithItemSpecificMargin.ToDictionary(
                k => k,
                v => context.SpreadGroupItems.FirstOrDefault(g => g.GroupCostSchedule.Any(i => i.Id == v)));

            foreach (var kvp in itemIdsAndGroupItems)
            {
                // The item is looked up again inside the matched group so the message can show its
                // name next to the group name.
                var spreadItemName = kvp.Value.GroupCostSchedule.First(i => i.Id == kvp.Key).Name;
                context.ProjectMessages.Add(
                    new SpreadCalcInvalidSpecificMarginForItemInSpreadGroupProjectMessage(spreadItemName, kvp.Value.Name,
                        kvp.Key));
            }
        }

        public void GenerateInvalidAllocationsMessage(SpreadCalculatorContext context, int itemLineNumber, string allocationTypeName)
        {
            context.ProjectMessages.Add(
                new SpreadCalcInvalidSpreadAllocationNotReceivePoolCostsProjectMessage(itemLineNumber,
                    allocationTypeName, context.ProjectId));
        }

        public void GenerateSpreadMessagesForHiddenScheduleItemsInASpreadGroup(SpreadCalculatorContext context)
        {
            // This is a deferred query, so it is re-evaluated for every Any call below rather than
            // built once.
            var hiddenScheduleItems = context.DirectCostScheduleItems.Where(i => i.IsHidden);

            foreach (var spreadGroup in context.SpreadGroups)
            {
                // Counts the group's assigned ids that match a hidden item, e.g. a group assigned
                // A, B and C with B and C hidden gives 2 and one message reporting 2; groups with
                // no hidden items get no message.
                var totalHiddenItemsInGroup = spreadGroup.AssignedDirectCostScheduleIds.Count(i => hiddenScheduleItems.Any(h => h.Id == i));
                if (totalHiddenItemsInGroup > 0)
                    GenerateIgnoreHiddenItemsInSpreadGroupMessage(context, spreadGroup.Name, totalHiddenItemsInGroup);
            }
        }

        public void GenerateSpreadMessagesForResourcesWithSellRatesSmallerThanResourceRate(SpreadCalculatorContext context)
        {
            // With sell rates ignored, this check is skipped entirely and no messages are added.
            if (context.SpreadCalculatorSettings.CalculateResourceSellRateType ==
                CalculateResourceSellRateMode.IgnoreSellRates)
                return;

            // Keeps only results whose margin per unit, when priced at the sell rate, is negative;
            // null margins are excluded.
            var calculatedResourcesWithSellRateSmallerThanResourceRate =
                context.BaseResourceCalculationResults.Where(r => r.MarginPerUnitIfUsingSellRate < 0 && r.MarginPerUnitIfUsingSellRate.HasValue);

            // The name filter runs lazily for each resource, so messages added by earlier
            // iterations are included in the check; any existing message whose EntityName equals
            // the resource name, whatever its type, suppresses a new one.
            foreach (var calculatedResource in calculatedResourcesWithSellRateSmallerThanResourceRate
                .Where(calculatedResource =>
                context.ProjectMessages.All(pm => pm.EntityName != calculatedResource.Name)))
            {
                context.ProjectMessages.Add(new ResourceSellRateSmallerThanResourceRateProjectMessage(calculatedResource.Name, context.ProjectId));
            }
        }

        /// <summary>
        /// This method and the next two take the allocation type, overhead line number and direct
        /// line number in that order, and differ only in the message type they create.
        /// </summary>
        public void GenerateAllocationForDirectItemWithNominationMessage(SpreadCalculatorContext context, string allocationType, int overheadLineNumber, int directLineNumber)
        {
            context.ProjectMessages.Add(
                new SpreadCalcSpreadAllocToDirectItemsWithNominationsProjectMessage(allocationType, overheadLineNumber, directLineNumber, context.ProjectId));
        }

        public void GenerateAllocationForDirectItemWithinASpreadPoolMessage(SpreadCalculatorContext context, string allocationType, int overheadLineNumber, int directLineNumber)
        {
            context.ProjectMessages.Add(
                new SpreadCalcSpreadAllocToDirectItemsInSpreadGroupProjectMessage(allocationType, overheadLineNumber, directLineNumber, context.ProjectId));
        }

        public void GenerateOverheadAllocationForChildDirectItemMessage(SpreadCalculatorContext context, string allocationType, int overheadLineNumber, int directLineNumber)
        {
            context.ProjectMessages.Add(
                new SpreadCalcSpreadAllocToDirectChildItemsProjectMessage(allocationType, overheadLineNumber, directLineNumber, context.ProjectId));
        }

        /// <summary>
        /// Unlike the methods above, this one reports only the overhead line number.
        /// </summary>
        public void GenerateDirectAllocationOnChildOverheadItemMessage(SpreadCalculatorContext context, string allocationType, int overheadLineNumber)
        {
            context.ProjectMessages.Add(
                new SpreadCalcSpreadAllocFromOverheadChildItemsProjectMessage(allocationType, overheadLineNumber, context.ProjectId));
        }

        public void GenerateIgnoredHiddenItemOverheadAllocationsMessage(SpreadCalculatorContext context, string allocationType, int lineNumber, int totalHiddenAllocations)
        {
            context.ProjectMessages.Add(
                new IgnoredHiddenDirectItemOverheadAllocationsProjectMessage(allocationType, lineNumber, totalHiddenAllocations, context.ProjectId));
        }

        public void GenerateIgnoreHiddenItemsInSpreadGroupMessage(SpreadCalculatorContext context, string name, int totalHiddenItemsInSpreadGroup)
        {
            context.ProjectMessages.Add(
                new IgnoredHiddenDirectItemInSpreadGroupProjectMessage(name, totalHiddenItemsInSpreadGroup, context.ProjectId));
        }

        public void GenerateMarginFromResourceSellRatesMessage(SpreadCalculatorContext context, ISpreadItem item, bool isSpreadGroup)
        {
            context.ProjectMessages.Add(new SpreadCalcItemReceivingNoMarginWithResourcesWithSellRatesProjectMessage(item.Name, isSpreadGroup, context.ProjectId));
        }
    }
}
