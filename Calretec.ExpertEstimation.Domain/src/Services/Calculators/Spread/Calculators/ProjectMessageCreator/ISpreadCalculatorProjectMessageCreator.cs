/*
 * Records project messages raised during a spread calculation. Every method returns void and takes
 * the shared ISpreadCalculatorContext first, so any message produced can only surface through that
 * context or the implementation's own state. The methods come in two shapes. Context-only methods
 * scan the whole calculation for one category of problem. The others also take line numbers, an
 * allocation type name and entity ids that describe one specific allocation or item. Messages
 * about allocations therefore carry both a readable line number and a Guid for each item involved.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.ProjectMessageCreator
{
    public interface ISpreadCalculatorProjectMessageCreator
    {
        /// <summary>
        /// Names the allocation type as a string and identifies the offending direct entity by both
        /// its line number and its Guid.
        /// </summary>
        void GenerateInvalidAllocationsMessage(ISpreadCalculatorContext context, int itemLineNumber, string allocationTypeName, Guid directEntityId);
        void GenerateSpreadMessagesForSpreadAllocationsOnItemValueWithZeroPercentAllocated(ISpreadCalculatorContext context);
        void GenerateSpreadMessagesForNonRootItemsWithSpreadAllocations(ISpreadCalculatorContext context);
        void GenerateSpreadMessagesForHiddenScheduleItemsInASpreadGroup(ISpreadCalculatorContext context);
        void GenerateSpreadMessagesForResourcesWithSellRatesSmallerThanResourceRate(ISpreadCalculatorContext context);
        void GenerateSpreadMessagesForInvalidSpecificMarginForItemInSpreadGroup(ISpreadCalculatorContext context);
        void GenerateMessagesForInvalidItemsInSpreadGroups(ISpreadCalculatorContext context);
        void GenerateMessagesForNominatedItemsWithNoSelectedPools(ISpreadCalculatorContext context);
        void GenerateMessagesForLockedSellRateItemsWithNoSelectedPools(ISpreadCalculatorContext context);
        void GenerateMiscloseMessage(ISpreadCalculatorContext context);
        void GenerateEffectiveMarkupThresholdProjectMessages(ISpreadCalculatorContext context);
        /// <summary>
        /// This method and the next three take the overhead or allocating item's line number and id
        /// alongside the direct item's, so one message can name both ends of a single allocation.
        /// </summary>
        void GenerateAllocationForDirectItemWithNominationMessage(ISpreadCalculatorContext context, string allocationType, int overheadLineNumber, int directLineNumber, Guid directEntityId, Guid overheadItemId);
        void GenerateAllocationForDirectItemWithinASpreadPoolMessage(ISpreadCalculatorContext context, string allocationType, int overheadLineNumber, int directLineNumber, Guid directEntityId, Guid overheadItemId);
        void GenerateExcludedItemWithSpreadAllocationMessage(ISpreadCalculatorContext context, string allocationType, int overheadLineNumber, int directLineNumber, Guid directEntityId, Guid overheadItemId);
        void GenerateOverheadAllocationForChildDirectItemMessage(ISpreadCalculatorContext context, string allocationType, int overheadLineNumber, int directLineNumber, Guid directId, Guid scheduleItemId);
        /// <summary>
        /// Takes a count of ignored hidden allocations on one schedule item, rather than reporting
        /// each allocation on its own.
        /// </summary>
        void GenerateIgnoredHiddenItemOverheadAllocationsMessage(ISpreadCalculatorContext context, string allocationType, int lineNumber, int totalHiddenAllocations, Guid scheduleItemId);
        void GenerateSpreadMessagesForInvalidItemsThatAreBeingAllocatedTo(ISpreadCalculatorContext context);
        void GenerateSpreadAllocationToNonContributingDirectCostItemMessage(ISpreadCalculatorContext context, string allocationType, int allocatedLineNumber, int directLineNumber, Guid allocatedId, Guid directId);
        /// <summary>
        /// Identifies the spread group by id and name and passes the count of hidden items ignored
        /// in it.
        /// </summary>
        void GenerateIgnoreHiddenItemsInSpreadGroupMessage(ISpreadCalculatorContext context, Guid spreadGroupId, string name, int totalHiddenItemsInSpreadGroup);
        /// <summary>
        /// isSpreadGroup tells the implementation whether the item is reported as part of a spread
        /// group or on its own.
        /// </summary>
        void GenerateMarginFromResourceSellRatesMessage(
            ISpreadCalculatorContext context,
            IDirectScheduleItemForSpreadCalculations item,
            bool isSpreadGroup);
        /// <summary>
        /// Takes the exception text as a plain string rather than an Exception object.
        /// </summary>
        void GenerateSpreadExceptionMessage(ISpreadCalculatorContext context, string exceptionMessage);
        /// <summary>
        /// Takes a pool name and a per-ResourceType map of nullable decimal amounts for the types
        /// needing re-allocation.
        /// </summary>
        void GenerateResourceTypesAllocatedToAlternativeResourceTypesMessage(
            ISpreadCalculatorContext context,
            string poolName,
            Dictionary<ResourceType, decimal?> typesNeedingReAllocation);
    }
}
