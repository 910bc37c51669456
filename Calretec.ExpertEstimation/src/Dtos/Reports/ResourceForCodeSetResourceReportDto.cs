/*
 * Describes one resource row inside a CodeForCodeSetResourcesReportDto node: name, description,
 * unit, quantity, rate, total, its resource type, and a per-type totals dictionary of the same
 * shape as the one on the node.
 */
using Calretec.ExpertEstimation.Enums;
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Reports
{
    [DataContract]
    [ProtoContract]
    public class ResourceForCodeSetResourceReportDto
    {
        [DataMember()]
        [ProtoMember(1)]
        public string ResourceName { get; set; }
        [DataMember()]
        [ProtoMember(2)]
        public string Description { get; set; }
        [DataMember()]
        [ProtoMember(3)]
        public string Unit { get; set; }
        [DataMember()]
        [ProtoMember(4)]
        public decimal? Quantity { get; set; }
        [DataMember()]
        [ProtoMember(5)]
        public decimal? Rate { get; set; }
        [DataMember()]
        [ProtoMember(6)]
        public decimal? Total { get; set; }
        /// <summary>
        /// ResourceType uses tag 8 and ResourceTypeTotals uses tag 7, the reverse of source order.
        /// protobuf-net goes by tag, so both numbers must stay fixed.
        /// </summary>
        [DataMember()]
        [ProtoMember(8)]
        public ResourceType ResourceType { get; set; }

        [DataMember()]
        [ProtoMember(7)]
        public Dictionary<ResourceType, decimal?> ResourceTypeTotals { get; set; } = new Dictionary<ResourceType, decimal?>();
    }
}
