/*
 * Holds the fields shared by every cost schedule item, direct or overhead: identity and position,
 * description, quantities and unit, resource link, state, type and mode, parent links, formula,
 * read-only flags, prorata and weighting settings, allocation values keyed by Guid, user column
 * values, anticipated figures, formatting, margin and duration settings and linked note ids. The
 * class is abstract, so only the subtypes named in ProtoInclude are created, tagged 10001 and
 * 10002. Its own members start at 101 so they stay apart from those include tags.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.Formatting;
using Calretec.ExpertEstimation.Enums;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.CostSchedules.Entities
{
    [ProtoContract]
    [ProtoInclude(10001, typeof(DirectCostScheduleItemEntityDto))]
    [ProtoInclude(10002, typeof(OverheadCostScheduleItemEntityDto))]
    [DataContract]
    public abstract class CostScheduleItemEntityDto
    {
        [ProtoMember(101)]
        [DataMember]
        public Guid Id { get; set; }

        [ProtoMember(102)]
        [DataMember]
        public Guid CostEstimateId { get; set; }

        [ProtoMember(103)]
        [DataMember]
        public int LineNumber { get; set; }

        [ProtoMember(104)]
        [DataMember]
        public string ItemNumber { get; set; }

        [ProtoMember(105)]
        [DataMember]
        public string Description { get; set; }

        /// <summary>
        /// Quantity and EstimatedQuantity are separate nullable values, each with its own read-only
        /// flag below.
        /// </summary>
        [ProtoMember(106)]
        [DataMember]
        public decimal? Quantity { get; set; }

        [ProtoMember(107)]
        [DataMember]
        public decimal? EstimatedQuantity { get; set; }

        [ProtoMember(108)]
        [DataMember]
        public string Unit { get; set; }

        [ProtoMember(109)]
        [DataMember]
        public Guid? ResourceId { get; set; }

        [ProtoMember(110)]
        [DataMember]
        public bool ExcludedFromProject { get; set; }

        [ProtoMember(111)]
        [DataMember]
        public CostScheduleItemState ItemState { get; set; }

        [ProtoMember(112)]
        [DataMember]
        public CostScheduleItemType ItemType { get; set; }

        [ProtoMember(113)]
        [DataMember]
        public CostScheduleItemMode Mode { get; set; }

        /// <summary>
        /// ParentId and EffectiveParentId are separate fields, so an item's effective parent can
        /// differ from its declared one.
        /// </summary>
        [ProtoMember(114)]
        [DataMember]
        public Guid ParentId { get; set; }

        [ProtoMember(115)]
        [DataMember]
        public Guid EffectiveParentId { get; set; }

        [ProtoMember(116)]
        [DataMember]
        public string Formula { get; set; }

        /// <summary>
        /// AreEstimateFieldsReadOnly is carried alongside the individual read-only flags, not
        /// derived from them here.
        /// </summary>
        [ProtoMember(117)]
        [DataMember]
        public bool AreEstimateFieldsReadOnly { get; set; }

        [ProtoMember(118)]
        [DataMember]
        public bool IsQuantityReadOnly { get; set; }

        [ProtoMember(119)]
        [DataMember]
        public bool IsEstimatedQuantityReadOnly { get; set; }

        [ProtoMember(120)]
        [DataMember]
        public bool IsDurationReadOnly { get; set; }

        [ProtoMember(121)]
        [DataMember]
        public bool IsFormulaReadOnly { get; set; }

        [ProtoMember(122)]
        [DataMember]
        public bool IsEligibleForProrata { get; set; }

        [ProtoMember(123)]
        [DataMember]
        public CostScheduleItemWeighting ItemWeighting { get; set; }

        [ProtoMember(124)]
        [DataMember]
        public decimal? TotalPercentageAllocated { get; set; }

        /// <summary>
        /// OverwriteList makes deserialization replace the initializer's empty dictionary instead
        /// of adding entries to it; each value may be null.
        /// </summary>
        [ProtoMember(125, OverwriteList = true)]
        [DataMember]
        public Dictionary<Guid, decimal?> DirectCostScheduleAllocations { get; set; } = new Dictionary<Guid, decimal?>();

        /// <summary>
        /// Also replaced on deserialization; keys are Guids and values free text.
        /// </summary>
        [ProtoMember(126, OverwriteList = true)]
        [DataMember]
        public Dictionary<Guid, string> UserColumnValues { get; set; } = new Dictionary<Guid, string>();

        /// <summary>
        /// Anticipated rate, total and percentage difference are all nullable, so missing figures
        /// are not shown as zero.
        /// </summary>
        [ProtoMember(127)]
        [DataMember]
        public decimal? AnticipatedRate { get; set; }

        [ProtoMember(128)]
        [DataMember]
        public decimal? AnticipatedTotal { get; set; }

        [ProtoMember(129)]
        [DataMember]
        public decimal? AnticipatedPercentageDifference { get; set; }

        [ProtoMember(130)]
        [DataMember]
        public SerializableColor Highlight { get; set; }

        [ProtoMember(131)]
        [DataMember]
        public bool Underline { get; set; }

        [ProtoMember(132)]
        [DataMember]
        public bool Italics { get; set; }

        [ProtoMember(133)]
        [DataMember]
        public bool Bold { get; set; }

        [ProtoMember(134)]
        [DataMember]
        public bool HasPreceedingPageBreak { get; set; }

        [ProtoMember(135)]
        [DataMember]
        public bool IsQuoted { get; set; }

        [ProtoMember(136)]
        [DataMember]
        public ApplyMarginToItemType ApplyMarginToType { get; set; }

        [ProtoMember(137)]
        [DataMember]
        public MarginType MarginType { get; set; }

        /// <summary>
        /// MarginValue is not nullable, so an item without a margin still carries a number, zero
        /// unless set.
        /// </summary>
        [ProtoMember(138)]
        [DataMember]
        public decimal MarginValue { get; set; }

        [ProtoMember(139)]
        [DataMember]
        public DurationPeriodLength DurationType { get; set; }

        [ProtoMember(140)]
        [DataMember]
        public decimal? Duration { get; set; }

        /// <summary>
        /// Replaced on deserialization like the dictionaries, so the empty initializer list is
        /// overwritten, not appended to.
        /// </summary>
        [ProtoMember(141, OverwriteList = true)]
        [DataMember]
        public List<Guid> LinkedItemNoteIds { get; set; } = new List<Guid>();
    }
}
