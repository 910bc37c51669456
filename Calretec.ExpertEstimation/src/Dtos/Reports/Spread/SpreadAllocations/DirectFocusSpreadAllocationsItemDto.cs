/*
 * Parent row of the direct-focus spread allocations report: an item with its numbers, description,
 * optional quantity, rate and total, the total value it has allocated, its child allocation rows
 * and display flags. DirectFocusSpreadAllocationsReportDto holds these rows in Items.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.Formatting;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Reports.Spread.SpreadAllocations;

[DataContract]
[ProtoBuf.ProtoContract]
public class DirectFocusSpreadAllocationsItemDto
{
    [ProtoMember(1)] [DataMember] public int LineNumber { get; set; }

    [ProtoMember(2)] [DataMember] public string? ItemNumber { get; set; }

    [ProtoMember(3)] [DataMember] public string? Description { get; set; }

    [ProtoMember(4)] [DataMember] public decimal? Quantity { get; set; }

    [ProtoMember(5)] [DataMember] public string? Unit { get; set; }

    [ProtoMember(6)] [DataMember] public decimal? EstimatedRate { get; set; }

    [ProtoMember(7)] [DataMember] public decimal? EstimatedTotal { get; set; }

    /// <summary>
    /// Stored on its own, not computed, so nothing in this class keeps it equal to the sum of the
    /// children's AllocationValue.
    /// </summary>
    [ProtoMember(8)] [DataMember] public decimal TotalAllocatedValue { get; set; }

    /// <summary>
    /// Starts empty; without OverwriteList, protobuf-net adds the decoded children to this existing
    /// list.
    /// </summary>
    [ProtoMember(9)] [DataMember] public List<DirectFocusSpreadAllocationsChildItemDto> Allocations { get; set; } = new();

    [ProtoMember(10)] [DataMember] public bool IsExcluded { get; set; }

    [ProtoMember(11)] [DataMember] public bool IsBold { get; set; }

    [ProtoMember(12)] [DataMember] public bool IsItalics { get; set; }

    [ProtoMember(13)] [DataMember] public bool IsUnderlined { get; set; }

    [ProtoMember(14)] [DataMember] public SerializableColor? Highlight { get; set; }

    [ProtoMember(15)] [DataMember] public bool IsInvalid { get; set; }
}
