/*
 * One node of a resource usage tree, serializable through both DataContract and protobuf-net,
 * which nests further nodes in ChildNodes to form the hierarchy. The ProtoMember numbers are the
 * protobuf wire tags, so renumbering or reusing one breaks reading data written with the old
 * numbers.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Reports.ResourceUsageReport;

[DataContract]
[ProtoContract]
public class ResourceUsageReportNodeDto
{
    [ProtoMember(1)] [DataMember] public string? Name { get; set; }

    [ProtoMember(2)] [DataMember] public string? Description { get; set; }

    [ProtoMember(3)] [DataMember] public int? LineNumber { get; set; }
    
    [ProtoMember(4)] [DataMember] public int? ParentLineNumber { get; set; }

    [ProtoMember(5)] [DataMember] public decimal? NodeQuantity { get; set; }

    [ProtoMember(6)] [DataMember] public decimal? NodeTotal { get; set; }

    [ProtoMember(7)] [DataMember] public decimal? CumulativeTotalQuantity { get; set; }

    [ProtoMember(8)] [DataMember] public decimal? CumulativeTotalValue { get; set; }
    
    /// <summary>
    /// OverwriteList makes protobuf-net replace this list on deserialization instead of adding to
    /// the one the initializer created.
    /// </summary>
    [ProtoMember(9, OverwriteList = true)] [DataMember] public List<ResourceUsageReportNodeDto> ChildNodes { get; set; } = new();
    
    [ProtoMember(10)] [DataMember] public bool HasUsage { get; set; }
    
    [ProtoMember(11)] [DataMember] public bool HasAssignment { get; set; }
}
