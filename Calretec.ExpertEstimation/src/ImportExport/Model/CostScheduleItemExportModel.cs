/*
 * Carries one cost schedule line for export with its text, type and state, pricing inputs, spread
 * and margin settings, formatting and linked notes. An item can embed a full
 * CostEstimateExportModel and a MatrixItemExportModel, so serialising a schedule walks down into
 * each item's estimate lines. Items form a tree through ParentLineNumber, which holds another
 * item's LineNumber rather than an object, so renumbering lines without updating it would detach
 * children.
 */
using Calretec.ExpertEstimation.Dtos.Formatting;
using Calretec.ExpertEstimation.Enums;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.ImportExport.Model
{
    [Serializable]
    [DataContract(Name = "CostScheduleItem", Namespace = Constants.EXPORT_NAMESPACE)]
    public class CostScheduleItemExportModel
    {
        [DataMember]
        public Guid Id { get; set; }

        [DataMember]
        public int LineNumber { get; set; }

        [DataMember]
        public string ItemNumber { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string Unit { get; set; }

        [DataMember]
        public bool ExcludedFromProject { get; set; }

        [DataMember]
        public CostScheduleItemType ItemType { get; set; }

        [DataMember]
        public CostScheduleItemState ItemState { get; set; }

        [DataMember]
        public NominationType NominationType { get; set; }

        [DataMember]
        public decimal NominationValue { get; set; }

        /// <summary>
        /// Nullable, so having no locked rate stays distinct from a locked rate of zero.
        /// </summary>
        [DataMember]
        public decimal? LockedSellRate { get; set; }

        [DataMember]
        public CostEstimateExportModel CostEstimate { get; set; }

        [DataMember]
        public string Formula { get; set; }

        [DataMember]
        public decimal? Quantity { get; set; }

        [DataMember]
        public decimal? ProvisionalSum { get; set; }

        [DataMember]
        public Guid? ResourceId { get; set; }

        [DataMember]
        public MatrixItemExportModel MatrixItem { get; set; }

        [DataMember]
        public string SpreadGroupName { get; set; }

        [DataMember]
        public int? ParentLineNumber { get; set; }

        [DataMember]
        public CostScheduleItemWeighting ItemWeighting { get; set; }

        [DataMember]
        public decimal? TotalPercentageAllocated { get; set; }

        /// <summary>
        /// Keyed by int with nullable decimal values, so a key can be present with no allocation,
        /// which differs from the key being absent.
        /// </summary>
        [DataMember]
        public IDictionary<int, decimal?> SpecificSpreadAllocations { get; set; }

        [DataMember]
        public bool IsHidden { get; set; }

        [DataMember]
        public decimal? EstimatedQuantity { get; set; }

        /// <summary>
        /// User column values are kept as string pairs, so numbers or dates in user columns travel
        /// as text and need parsing by the reader.
        /// </summary>
        [DataMember]
        public IDictionary<string, string> UserColumnValues { get; set; }

        /// <summary>
        /// AnticipatedValue, Rate and Total are independent nullable fields; AnticipatedValueType
        /// sits beside them and nothing here derives one from the others.
        /// </summary>
        [DataMember]
        public decimal? AnticipatedValue { get; set; }

        [DataMember]
        public decimal? AnticipatedRate { get; set; }

        [DataMember]
        public decimal? AnticipatedTotal { get; set; }

        [DataMember]
        public AnticipatedValueType AnticipatedValueType { get; set; }

        [DataMember]
        public SerializableColor Highlight { get; set; }

        [DataMember]
        public bool Underline { get; set; }

        [DataMember]
        public bool Italics { get; set; }

        [DataMember]
        public bool Bold { get; set; }

        /// <summary>
        /// The property name, spelling included, is the serialized element name, so renaming it
        /// would leave this value false when reading existing exports.
        /// </summary>
        [DataMember]
        public bool HasPreceedingPageBreak { get; set; }

        /// <summary>
        /// The six Receives...Spread flags are independent booleans, one per spread kind.
        /// </summary>
        [DataMember]
        public bool ReceivesOverheadSpread { get; set; }

        [DataMember]
        public bool ReceivesMarginSpread { get; set; }

        [DataMember]
        public bool ReceivesPreAdjustmentSpread { get; set; }

        [DataMember]
        public bool ReceivesPostAdjustmentSpread { get; set; }

        [DataMember]
        public bool ReceivesRiskAndOpportunitiesSpread { get; set; }

        [DataMember]
        public bool ReceivesHiddenItemSpread { get; set; }

        [DataMember]
        public string ZeroSellText { get; set; }

        [DataMember]
        public ApplyMarginToItemType ApplyToItemType { get; set; }

        [DataMember]
        public MarginType MarginType { get; set; }

        [DataMember]
        public decimal MarginValue { get; set; }

        [DataMember]
        public DurationPeriodLength DurationType { get; set; }

        [DataMember]
        public decimal? Duration { get; set; }

        /// <summary>
        /// Holds Guid ids only, not note objects, so the notes they refer to must be exported
        /// separately for the links to resolve.
        /// </summary>
        [DataMember]
        public Guid[] LinkedItemNoteIds { get; set; }
    }
}
