/*
 * Child row of an allocated-item-focused spread allocation report. It holds one item's line and
 * item numbers, description, quantity, unit, estimated rate and total, and the percentage and
 * value allocated. It also carries display flags for exclusion, bold, italics, underline,
 * highlight colour and invalid state.
 */
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.Formatting;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Reports.Spread.SpreadAllocations;

[DataContract]
[ProtoBuf.ProtoContract]
public class AllocatedItemFocusSpreadAllocationsChildItemDto
{
    [ProtoMember(1)] [DataMember] public int LineNumber { get; set; }

    [ProtoMember(2)] [DataMember] public string? ItemNumber { get; set; }

    [ProtoMember(3)] [DataMember] public string? Description { get; set; }

    [ProtoMember(4)] [DataMember] public decimal Quantity { get; set; }

    [ProtoMember(5)] [DataMember] public string? Unit { get; set; }

    /// <summary>
    /// Rate and total are non-nullable here, unlike on the direct-focus child row, so they read as
    /// zero when never set.
    /// </summary>
    [ProtoMember(6)] [DataMember] public decimal EstimatedRate { get; set; }

    [ProtoMember(7)] [DataMember] public decimal EstimatedTotal { get; set; }

    [ProtoMember(8)] [DataMember] public decimal AllocatedPercentage { get; set; }

    [ProtoMember(9)] [DataMember] public decimal AllocatedValue { get; set; }

    [ProtoMember(10)] [DataMember] public bool IsExcluded { get; set; }

    [ProtoMember(11)] [DataMember] public bool IsBold { get; set; }

    [ProtoMember(12)] [DataMember] public bool IsItalics { get; set; }

    [ProtoMember(13)] [DataMember] public bool IsUnderlined { get; set; }

    /// <summary>
    /// Highlight may be null, while the other display flags default to false.
    /// </summary>
    [ProtoMember(14)] [DataMember] public SerializableColor? Highlight { get; set; }

    [ProtoMember(15)] [DataMember] public bool IsInvalid { get; set; }
}
