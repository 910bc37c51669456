/*
 * Describes one cost schedule item by merging many smaller contracts (identity, parent and
 * effective parent, note links, result data, allocations, line number, resource) with its own
 * editable fields. Quantity exists in three nullable forms: current, original and estimated.
 * Separate read-only flags cover the estimate fields, quantity, estimated quantity, duration and
 * formula. Underline, italics, bold, highlight and page-break members carry presentation, and
 * several enums classify state, type, mode, margin and duration.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Interfaces.ItemNotes;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.CostSchedule
{
    public interface ICostScheduleItemDataModel : IDataModel, IIdentifiable, IHaveAParent, IManageItemNoteLinks, ICostScheduleItemResultData, 
	    IHaveSpecificAllocations, IModel, IHaveEffectiveParent, IHaveALineNumber, IHaveAResource, IHaveAResourceId, IAmProviderManagedItem, IReferenceUserDefinedColumns
	{
        /// <summary>
        /// The ancestral depth level for use in grid collapse/expand state management. 
        /// </summary>
		int AncestryDepth { get; set; }

        /// <summary>
        /// . and item number typically.
        /// </summary>
        string ItemNumber { get; set; }

        string Description { get; set; }

        string Unit { get; set; }

        string Formula { get; set; }

        Dictionary<Guid, string> UserColumnValues { get; set; }

        /// <summary>
        /// A plain decimal, unlike the nullable quantities, so it always holds a value.
        /// </summary>
        decimal MarginValue { get; set; }

        /// <summary>
        /// Original quantity is stored in OriginalQuantity
        /// </summary>
        decimal? Quantity { get; set; }

		decimal? OriginalQuantity { get; set; }

        decimal? EstimatedQuantity { get; set; }

        decimal? Duration { get; set; }

        bool ExcludedFromProject { get; set; }

        bool AreEstimateFieldsReadOnly { get; set; }

        bool IsQuantityReadOnly { get; set; }

        bool IsEstimatedQuantityReadOnly { get; set; }

        bool IsDurationReadOnly { get; set; }

        bool IsFormulaReadOnly { get; set; }

        bool IsEligibleForProrata { get; set; }

        bool IsParent { get; set; }

        bool Underline { get; set; }

        bool Italics { get; set; }

        bool Bold { get; set; }

        bool HasPreceedingPageBreak { get; set; }

		bool IsQuoted { get; set; }

        /// <summary>
        /// Get-only, as are IsValidToAllocate, IsRoot, IsStandard and IsQuantityCalculated, so
        /// callers cannot set them through this contract.
        /// </summary>
        bool IsNonContributingFormula { get; }

	    bool IsValidToAllocate { get; }

        decimal? AnticipatedRate { get; set; }

        decimal? AnticipatedTotal { get; set; }

        Color? Highlight { get; set; }

		CostScheduleItemState ItemState { get; set; }
        CostScheduleItemType ItemType { get; set; }
	    CostScheduleItemMode Mode { get; set; }
		ApplyMarginToItemType ApplyMarginToType { get; set; }

        MarginType MarginType { get; set; }

        DurationPeriodLength DurationType { get; set; }

	    bool IsRoot { get; }
	    bool IsStandard { get; }
	    /// <summary>
	    /// The one method this contract declares itself.
	    /// </summary>
	    bool HasCostEstimateLines();
		bool IsQuantityCalculated { get; }
	}
}
