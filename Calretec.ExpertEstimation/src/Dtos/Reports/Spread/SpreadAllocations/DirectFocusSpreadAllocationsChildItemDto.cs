/*
 * Child row under a direct-focus spread allocation item. It holds the item's numbers, description,
 * quantity, unit, optional estimated rate and total, and the percentage and value allocated. It
 * also carries a hidden-direct-item flag and display flags for exclusion, bold, italics, underline
 * and highlight.
 */
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.Formatting;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Reports.Spread.SpreadAllocations;

[DataContract]
[ProtoBuf.ProtoContract]
public class DirectFocusSpreadAllocationsChildItemDto
{
    [ProtoMember(1)] [DataMember] public int LineNumber { get; set; }

    [ProtoMember(2)] [DataMember] public string? ItemNumber { get; set; }

    [ProtoMember(3)] [DataMember] public string? Description { get; set; }

    [ProtoMember(4)] [DataMember] public decimal Quantity { get; set; }

    [ProtoMember(5)] [DataMember] public string? Unit { get; set; }

    /// <summary>
    /// Nullable here, unlike on the allocated-item child row, so an absent rate or total stays
    /// distinct from zero.
    /// </summary>
    [ProtoMember(6)] [DataMember] public decimal? EstimatedRate { get; set; }

    [ProtoMember(7)] [DataMember] public decimal? EstimatedTotal { get; set; }

    /// <summary>
    /// A plain decimal that defaults to zero when unset, for the percentage as well as the value
    /// below.
    /// </summary>
    [ProtoMember(8)] [DataMember] public decimal AllocatedPercentage { get; set; }

    [ProtoMember(9)] [DataMember] public decimal AllocationValue { get; set; }

    [ProtoMember(10)] [DataMember] public bool IsHiddenDirectItem { get; set; }

    [ProtoMember(11)] [DataMember] public bool IsExcluded { get; set; }

    [ProtoMember(12)] [DataMember] public bool IsBold { get; set; }

    [ProtoMember(13)] [DataMember] public bool IsItalics { get; set; }

    [ProtoMember(14)] [DataMember] public bool IsUnderlined { get; set; }

    [ProtoMember(15)] [DataMember] public SerializableColor? Highlight { get; set; }
}
