/*
 * Defines a line of a cost schedule: get-only properties for its text, quantities, formula, state,
 * formatting, durations and allocations, with changes made through Set, Reset, Restore and
 * allocation methods that each take the project id first. The formula setters other than
 * SetFormula, and SetQuantity, hand back a previous-state object through an out parameter. That
 * object is the argument the matching Restore method takes:
 * CostScheduleItemFormulaChangingPreviousState for RestoreFormulaFromPreviousState, and
 * CostScheduleItemQuantityChangingPreviousState for RestoreQuantityFromPreservedState. A caller
 * that may need to undo a change must keep that object until it calls Restore.
 */
namespace Calretec.ExpertEstimation.Domain.Entities
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Media;

    using Newtonsoft.Json;

    using Calretec.ExpertEstimation.Calculations;
    using Calretec.ExpertEstimation.Calculations.ExpressionLanguage;
    using Calretec.ExpertEstimation.Calculations.Utils;
    using Calretec.ExpertEstimation.Dtos.CostEstimates;
    using Calretec.ExpertEstimation.Dtos.CostSchedules;
    using Calretec.ExpertEstimation.Enums;
    using Calretec.ExpertEstimation.Interfaces;
    using Calretec.ExpertEstimation.Interfaces.ItemNotes;
    using Calretec.ExpertEstimation.ProjectMessageTypes;
    using Calretec.ExpertEstimation.PropertyTypes;
    using Calretec.ExpertEstimation.Validation;

    /// <summary>
    /// Among the members declared here, only LineNumber and LockedSellRate can be assigned
    /// directly, and neither assignment takes a project id.
    /// </summary>
    public interface ICostScheduleItem
        : IScheduleItemMarginSettigs, IEntity, IIdentifiable, IHaveAParent, IManageItemNoteLinks, IHaveItemNoteLinks
    {
        int LineNumber { get; set; }

        string ItemNumber { get; }

        string Description { get; }

        string Formula { get; }

        /// <summary>
        /// Nullable, so readers must handle an item with no quantity; SetQuantity and
        /// SetQuantityFromCalculation both accept null.
        /// </summary>
        [Number(true)]
        decimal? Quantity { get; }

        [Number(true)]
        decimal? EstimatedQuantity { get; }

        string ResourceName { get; }

        string Unit { get; }

        bool ExcludedFromProject { get; }

        CostScheduleItemType ItemType { get; }

        CostScheduleItemState ItemState { get; }

        decimal? LockedSellRate { get; set; }

        IUpdatableCostEstimate CostEstimate { get; }

        CostScheduleItemMode Mode { get; }

        CostScheduleItemWeighting ItemWeighting { get; }

        /// <summary>
        /// Actual item weighting value between 0 and 1 (NULL if no item weighting)
        /// </summary>
        decimal? TotalPercentageAllocated { get; }

        /// <summary>
        /// Changed through SetEffectiveParentId, a call separate from SetParentId.
        /// </summary>
        Guid EffectiveParentId { get; }

        /// <summary>
        /// Nullable, and SetHighlight accepts null, unlike the three plain bool style flags below.
        /// </summary>
        Color? Highlight { get; }
        bool Underline { get; }
        bool Italics { get; }
        bool Bold { get; }

        /// <summary>
        /// Keyed by Guid with a nullable percentage per key; the allocation methods further down
        /// take a direct item id and a nullable percentage of the same types.
        /// </summary>
        IDictionary<Guid, decimal?> DirectCostScheduleAllocations { get; }
        /// <summary>
        /// SetUserColumnValue takes a column Guid and a string, the same key and value types as
        /// this map.
        /// </summary>
        IDictionary<Guid, string> UserColumnValues { get; }

        bool HasPreceedingPageBreak { get; }

        /// <summary>
        /// Flag determining if the item will get quoted for as it an allocation
        /// to an AbstractCostSchedule
        /// </summary>
        bool IsQuoted { get; }

        /// <summary>
        /// Callers pass ignoreItemState to leave ItemState out of the inclusion test.
        /// </summary>
        bool IsIncludedInCalulations(bool ignoreItemState);

        /// <summary>
        /// JsonIgnore makes Json.NET skip this property and the other marked ones below, both when
        /// serializing and when deserializing.
        /// </summary>
        [JsonIgnore]
        bool IsIncluded { get; }

        [JsonIgnore]
        bool AreEstimateFieldsReadOnly { get; }

        [JsonIgnore]
        bool IsFormulaReadOnly { get; }

        [JsonIgnore]
        bool IsQuantityReadOnly { get; }

        [JsonIgnore]
        bool IsEstimatedQuantityReadOnly { get; }

        [JsonIgnore]
        bool IsDurationReadOnly { get; }

        DurationPeriodLength DurationType { get; }

        /// <summary>
        /// A nullable number whose period length comes from DurationType; both have their own
        /// setters at the end of the interface.
        /// </summary>
        decimal? Duration { get; }

        [JsonIgnore]
        bool IsEligibleForProrata { get; }

        [JsonIgnore]
        bool IsRoot { get; }

        [JsonIgnore]
        bool IsContributingFormula { get; }

        [JsonIgnore]
        bool IsNonContributingFormula { get; }

        [JsonIgnore]
        bool IsContributingItem { get; }

        /// <summary>
        /// The caller supplies the items grouped by parent id, so the answer is only as current as
        /// the map that is passed in.
        /// </summary>
        bool IsHeaderItem(IDictionary<Guid, ICostScheduleItem[]> itemsByParentId);

        /// <summary>
        /// Takes the previous-state object output by SetSummaryFormula, SetEmptyFormula or
        /// SetQuantityAffectingFormula, along with formula info and a unit.
        /// </summary>
        void RestoreFormulaFromPreviousState(
            Guid projectId,
            IFormulaInfo formulaInfo,
            string unit,
            CostScheduleItemFormulaChangingPreviousState previousState);

        /// <summary>
        /// Takes the state object output by SetQuantity; setBySummationFormula defaults to false.
        /// </summary>
        void RestoreQuantityFromPreservedState(
            Guid projectId,
            CostScheduleItemQuantityChangingPreviousState previousState,
            bool setBySummationFormula = false);

        void ResetCostEstimateLines(
            Guid projectId,
            CostEstimateCalculationMode mode,
            EstimateRepresents estimateRepresents,
            ICollection<CostEstimateLineDto> lines);

        /// <summary>
        /// Same arguments as the overload above, but it takes CostEstimateLine objects instead of
        /// DTOs.
        /// </summary>
        void ResetCostEstimateLines(
            Guid projectId,
            CostEstimateCalculationMode mode,
            EstimateRepresents estimateRepresents,
            ICollection<CostEstimateLine> lines);

        void RemoveDirectAllocatedTo(Guid projectId, Guid directCostScheduleItemId);

        void AddDirectAllocatedTo(Guid projectId, Guid directCostScheduleItemId, decimal? percentageAllocated);

        // We need this because when removing a direct from a Quote we need to get back the 
        // value of PercentageAllocated, which has already been forgotten
        void ReinsertDirectPercentageAllocated(Guid projectId, Guid directId, decimal? percentageAllocated);

        void SetItemNumber(Guid projectId, string itemNumber);

        void SetDescription(Guid projectId, string description);

        void SetResource(Guid projectId, string resourceName);

        void SetUnit(Guid projectId, string unit);

        void SetExcludedFromProject(Guid projectId, bool excludedFromProject);

        void SetFormula(Guid projectId, IFormulaInfo formulaInfo);

        /// <summary>
        /// Each of these three formula setters outputs the state object that
        /// RestoreFormulaFromPreviousState can later take back.
        /// </summary>
        void SetSummaryFormula(Guid projectId, string formula, out CostScheduleItemFormulaChangingPreviousState previousState);

        void SetEmptyFormula(Guid projectId, out CostScheduleItemFormulaChangingPreviousState previousState);

        /// <summary>
        /// Takes a quantity alongside the formula string.
        /// </summary>
        void SetQuantityAffectingFormula(Guid projectId, string formula, decimal? quantity, out CostScheduleItemFormulaChangingPreviousState previousState);

        /// <summary>
        /// Outputs the state object that RestoreQuantityFromPreservedState takes; the caller must
        /// supply ineligibleCostEstimateLinesExist.
        /// </summary>
        void SetQuantity(Guid projectId, decimal? quantity, bool ineligibleCostEstimateLinesExist, out CostScheduleItemQuantityChangingPreviousState previousState);

        /// <summary>
        /// Set value without preserving state to restore on setting a quantity-affecting formula
        /// </summary>
        void SetQuantityFromCalculation(Guid projectId, decimal? quantity, bool ineligibleCostEstimateLinesExist);

        void SetEstimatedQuantity(Guid projectId, decimal? estimatedQuantity);

        void SetItemType(Guid projectId, CostScheduleItemType itemType);

        void SetItemState(Guid projectId, CostScheduleItemState itemState);

        void SetParentId(Guid projectId, Guid parentId);

        void SetEffectiveParentId(Guid projectId, Guid effectiveParentId);

        void SetItemWeighting(Guid projectId, CostScheduleItemWeighting itemWeighting);

        /// <summary>
        /// Expects the 0 to 1 form, so a user figure of 25% arrives here as 0.25.
        /// </summary>
        void SetTotalPercentageAllocated(Guid projectId, decimal? totalPercentageAllocated);

        /// <summary>
        /// Direct Percentage Allocated, which was set in % by the user and divided to meet 0-1 expectation
        /// of the internal logic. Setting this may also update the TotalPercentageAllocated
        /// </summary>
        /// <param name="projectId"></param>
        /// <param name="directId"></param>
        /// <param name="percentageAllocated"></param>
        void SetDirectPercentageAllocated(Guid projectId, Guid directId, decimal? percentageAllocated, bool updateTotal = true); // Direct defaults to true

        /// <summary>
        /// Takes only a bool for the allocation, with no percentage.
        /// </summary>
        void SetDirectAllocatedTo(Guid projectId, Guid directCostScheduleItemId, bool allocated);

        void SetUserColumnValue(Guid projectId, Guid columnId, string value);

        void SetHighlight(Guid projectId, Color? highlight);

        void SetUnderline(Guid projectId, bool underline);

        void SetItalics(Guid projectId, bool italics);

        void SetBold(Guid projectId, bool bold);

        void SetHasPreceedingPageBreak(Guid projectId, bool hasPreceedingPageBreak);

        void SetApplyMarginToItemType(Guid projectId, ApplyMarginToItemType applyToItemType);

        void SetMarginType(Guid projectId, MarginType marginType);

        void SetMarginValue(Guid projectId, decimal marginValue);

        /// <summary>
        /// The only setter here that returns a value, so callers get a bool back from the change.
        /// </summary>
        bool SetIsQuoted(Guid projectId, bool isQuoted);

        void SetDurationType(Guid projectId, DurationPeriodLength durationType);

        void SetDuration(Guid projectId, decimal? duration);
    }
}
