/*
 * Declares how project messages are raised during the spread calculation. Every method takes the
 * shared SpreadCalculatorContext and returns void, so each message has to reach the context, or
 * objects reachable from it, rather than being handed back to the caller.
 */
using System;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators
{
    public interface ISpreadCalculatorProjectMessageCreator
    {
        /// <summary>
        /// Takes the ids of items that sit in a spread group and carry an item-specific margin,
        /// passed as a Guid array.
        /// </summary>
        void GenerateInvalidSpecificMarginMessages(SpreadCalculatorContext context, Guid[] itemIdsInASpreadGroupWithItemSpecificMargin);
        void GenerateInvalidAllocationsMessage(SpreadCalculatorContext context, int itemLineNumber, string allocationTypeName);
        void GenerateSpreadMessagesForHiddenScheduleItemsInASpreadGroup(SpreadCalculatorContext context);
        void GenerateSpreadMessagesForResourcesWithSellRatesSmallerThanResourceRate(SpreadCalculatorContext context);
        /// <summary>
        /// The three methods that follow take the same inputs: an allocation type name plus the
        /// line numbers of the overhead item and of the direct item it allocates to.
        /// </summary>
        void GenerateAllocationForDirectItemWithNominationMessage(SpreadCalculatorContext context, string allocationType, int overheadLineNumber, int directLineNumber);
        void GenerateAllocationForDirectItemWithinASpreadPoolMessage(SpreadCalculatorContext context, string allocationType, int overheadLineNumber, int directLineNumber);
        void GenerateOverheadAllocationForChildDirectItemMessage(SpreadCalculatorContext context, string allocationType, int overheadLineNumber, int directLineNumber);
        void GenerateDirectAllocationOnChildOverheadItemMessage(SpreadCalculatorContext context, string allocationType, int overheadLineNumber);
        /// <summary>
        /// The caller supplies the count of hidden allocations along with the line number.
        /// </summary>
        void GenerateIgnoredHiddenItemOverheadAllocationsMessage(SpreadCalculatorContext context, string allocationType, int lineNumber, int totalHiddenAllocations);
        void GenerateIgnoreHiddenItemsInSpreadGroupMessage(SpreadCalculatorContext context, string name, int totalHiddenItemsInSpreadGroup);
        /// <summary>
        /// The bool lets one method report either a single item or a spread group.
        /// </summary>
        void GenerateMarginFromResourceSellRatesMessage(SpreadCalculatorContext context, ISpreadItem item, bool isSpreadGroup);
    }
}
