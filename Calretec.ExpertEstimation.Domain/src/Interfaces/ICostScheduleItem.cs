/*
 * Contract for one cost schedule item. Identity, parent, line number, margin settings, note links
 * and user column references come from the inherited interfaces. The item exposes read-only state
 * such as text, formula, quantities, resource, allocations, formatting and duration, and changes
 * it through the Set methods. Every Set method except SetLineNumberWithoutFact takes a project id
 * first. The formula and quantity setters with out parameters return previous-state DTOs of the
 * same types that the Restore methods accept.
 */
using Calretec.ExpertEstimation.Calculations;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Interfaces.ItemNotes;
using Calretec.ExpertEstimation.Validation;
using Calretec.ExpertEstimation.WebServices.CostSchedule;
using System;
using System.Collections.Generic;
using System.Windows.Media;

namespace Calretec.ExpertEstimation.Domain.Interfaces
{
    public interface ICostScheduleItem : IScheduleItemMarginSettigs, IEntity, IHaveAParent, IHaveItemNoteLinks, IManageItemNoteLinks, IReferenceUserDefinedColumns, IHaveALineNumber, IShard
    {
        string ItemNumber { get; }

        string Description { get; }

        string Formula { get; }

        AnticipatedValueType AnticipatedValueType { get; }

        CostScheduleItemWeighting ItemWeighting { get; }

        decimal? TotalPercentageAllocated { get; }

        /// <summary>
        /// Percentage allocated to each direct cost schedule item, keyed by that item's id; any
        /// entry may hold null.
        /// </summary>
        IDictionary<Guid, decimal?> DirectCostScheduleAllocations { get; }

        [NumberAttribute(true)]
        decimal? Quantity { get; }

        [NumberAttribute(true)]
        decimal? EstimatedQuantity { get; }

        Guid? ResourceId { get; }

        string Unit { get; }

        bool ExcludedFromProject { get; }

        CostScheduleItemType ItemType { get; }

        CostScheduleItemState ItemState { get; }

        /// <summary>
        /// The only property with a setter; all other state changes go through the Set methods.
        /// </summary>
        decimal? LockedSellRate { get; set; }

        Guid CostEstimateId { get; }

        CostScheduleItemMode Mode { get; }

        /// <summary>
        /// Changed through SetEffectiveParentId rather than SetParentId, so it can differ from the
        /// direct parent.
        /// </summary>
        Guid EffectiveParentId { get; }

        [NumberAttribute(true)]
        decimal? AnticipatedValue { get; }

        Color? Highlight { get; }
        bool Underline { get; }
        bool Italics { get; }
        bool Bold { get; }
        bool HasPrecedingPageBreak { get; }

        bool IsQuoted { get; }

        DurationPeriodLength DurationType { get; }

        decimal? Duration { get; }

        /// <summary>
        /// Parameterised form of the inclusion check; IsIncluded below takes no argument.
        /// </summary>
        bool IsIncludedInCalculations(bool ignoreItemState);

        /// <summary>
        /// JsonIgnore keeps this computed flag and the ones below out of Newtonsoft.Json output, so
        /// a serialised item carries none of them.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        bool IsIncluded { get; }
        
        [Newtonsoft.Json.JsonIgnore]
        bool AreEstimateFieldsReadOnly { get; }
        
        [Newtonsoft.Json.JsonIgnore]
        bool IsFormulaReadOnly { get; }

        [Newtonsoft.Json.JsonIgnore]
        bool IsQuantityReadOnly { get; }

        [Newtonsoft.Json.JsonIgnore]
        bool IsEstimatedQuantityReadOnly { get; }

        [Newtonsoft.Json.JsonIgnore]
        bool IsDurationReadOnly { get; }

        [Newtonsoft.Json.JsonIgnore]
        bool IsRoot { get; }

        [Newtonsoft.Json.JsonIgnore]
        bool IsContributingFormula { get; }

        [Newtonsoft.Json.JsonIgnore]
        bool IsNonContributingFormula { get; }

        [Newtonsoft.Json.JsonIgnore]
        bool IsContributingItem { get; }

        [Newtonsoft.Json.JsonIgnore]
        bool IsValidToAllocate { get; }

        /// <summary>
        /// Takes a map of child items by parent id. The method is generic, so a caller's concrete
        /// item arrays can be passed without conversion.
        /// </summary>
        bool IsHeaderItem<TCostScheduleItemType>(IDictionary<Guid, TCostScheduleItemType[]> itemsByParentId) where TCostScheduleItemType : ICostScheduleItem;

        /// <summary>
        /// Accepts the previous-state DTO produced by SetSummaryFormula, SetEmptyFormula or
        /// SetQuantityAffectingFormula.
        /// </summary>
        void RestoreFormulaFromPreviousState(Guid projectId, IFormulaInfo formulaInfo, string unit, CostScheduleItemFormulaChangingPreviousStateDto previousState);
        /// <summary>
        /// Counterpart to the previous state that SetQuantity returns through its out parameter;
        /// setBySummationFormula defaults to false.
        /// </summary>
        void RestoreQuantityFromPreservedState(Guid projectId, CostScheduleItemQuantityChangingPreviousStateDto previousState, bool setBySummationFormula = false);
        void RemoveDirectAllocatedTo(Guid projectId, Guid directCostScheduleItemId);

        void SetItemNumber(Guid projectId, string itemNumber);
        void SetDescription(Guid projectId, string description);
        void SetResource(Guid projectId, Guid? resourceId);
        /// <summary>
        /// Like SetResource, but also receives an updatable cost estimate.
        /// </summary>
        void SetResourceAsCostEstimate(Guid projectId, Guid? resourceId, IUpdatableCostEstimate costEstimate);

        void SetCostEstimate(Guid projectId, Guid costEstimateId);
        void SetUnit(Guid projectId, string unit);
        void SetExcludedFromProject(Guid projectId, bool excludedFromProject);
        void SetFormula(Guid projectId, IFormulaInfo formulaInfo);
        void SetLineNumber(Guid projectId, int lineNumber);
        /// <summary>
        /// Differs from SetLineNumber in taking no project id.
        /// </summary>
        void SetLineNumberWithoutFact(int lineNumber);
        void SetSummaryFormula(Guid projectId, string formula, out CostScheduleItemFormulaChangingPreviousStateDto previousState);
        void SetEmptyFormula(Guid projectId, out CostScheduleItemFormulaChangingPreviousStateDto previousState);
        void SetQuantityAffectingFormula(Guid projectId, string formula, decimal? quantity, out CostScheduleItemFormulaChangingPreviousStateDto previousState);
        /// <summary>
        /// Returns the previous quantity state through its out parameter;
        /// SetQuantityFromCalculation takes the same inputs but returns no previous state.
        /// </summary>
        void SetQuantity(Guid projectId, decimal? quantity, bool ineligibleCostEstimateLinesExist, out CostScheduleItemQuantityChangingPreviousStateDto previousState);
        void SetQuantityFromCalculation(Guid projectId, decimal? quantity, bool ineligibleCostEstimateLinesExist);
        void SetEstimatedQuantity(Guid projectId, decimal? estimatedQuantity);
        void SetItemType(Guid projectId, CostScheduleItemType itemType);
        void SetItemState(Guid projectId, CostScheduleItemState itemState);
        void SetParentId(Guid projectId, Guid parentId);
        void SetEffectiveParentId(Guid projectId, Guid effectiveParentId);

        void SetItemWeighting(Guid projectId, CostScheduleItemWeighting itemWeighting);
        void SetTotalPercentageAllocated(Guid projectId, decimal? totalPercentageAllocated);
        /// <summary>
        /// updateTotal defaults to true.
        /// </summary>
        void SetDirectPercentageAllocated(Guid projectId, Guid directId, decimal? percentageAllocated, bool updateTotal = true);
        void SetDirectAllocatedTo(Guid projectId, Guid directCostScheduleItemId, bool allocated);

        void SetUserColumnValue(Guid projectId, Guid columnId, string value);

        /// <summary>
        /// The value and its type are set together in one call.
        /// </summary>
        void SetAnticipatedValue(Guid projectId, decimal? anticipatedValue, AnticipatedValueType anticipatedValueType);
        void SetHighlight(Guid projectId, Color? highlight);
        void SetUnderline(Guid projectId, bool underline);
        void SetItalics(Guid projectId, bool italics);
        void SetBold(Guid projectId, bool bold);
        void SetHasPrecedingPageBreak(Guid projectId, bool hasPreceedingPageBreak);

        /// <summary>
        /// These three setters change the margin settings inherited through
        /// IScheduleItemMarginSettigs.
        /// </summary>
        void SetApplyMarginToItemType(Guid projectId, ApplyMarginToItemType applyToItemType);
        void SetMarginType(Guid projectId, MarginType marginType);
        void SetMarginValue(Guid projectId, decimal marginValue);

        /// <summary>
        /// Unlike the other setters, this one returns a bool.
        /// </summary>
        bool SetIsQuoted(Guid projectId, bool isQuoted);

        void SetDurationType(Guid projectId, DurationPeriodLength durationType);

        void SetDuration(Guid projectId, decimal? duration);
    }
}
