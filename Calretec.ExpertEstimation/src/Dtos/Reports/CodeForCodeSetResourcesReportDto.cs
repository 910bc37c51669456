/*
 * Carries one node of a code tree for a resources report, marked for both DataContractSerializer
 * and protobuf-net. Each node holds its own figures, a per-resource-type totals dictionary, its
 * resource rows as ResourceForCodeSetResourceReportDto, and child nodes of the same type, so a
 * whole tree travels as one nested object.
 */
using Calretec.ExpertEstimation.Enums;
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Reports
{
    [DataContract]
    [ProtoContract]
    public class CodeForCodeSetResourcesReportDto
    {
        // Heading
        [DataMember()]
        [ProtoMember(1)]
        public string Name { get; set; }
        [DataMember()]
        [ProtoMember(2)]
        public string Path { get; set; }
        [DataMember()]
        [ProtoMember(3)]
        public string Description { get; set; }
        [DataMember()]
        [ProtoMember(7)]
        public decimal? Quantity { get; set; }
        [DataMember()]
        [ProtoMember(8)]
        public decimal? Rate { get; set; }
        [DataMember()]
        [ProtoMember(9)]
        public decimal? Total { get; set; }
        [DataMember()]
        [ProtoMember(10)]
        public string Unit { get; set; }

        [DataMember()]
        [ProtoMember(4)]
        public Dictionary<ResourceType, decimal?> ResourceTypeTotals { get; set; } = new Dictionary<ResourceType, decimal?>();
        [DataMember()]
        [ProtoMember(5)]
        public List<ResourceForCodeSetResourceReportDto> Resources { get; set; } = new List<ResourceForCodeSetResourceReportDto>();

        /// <summary>
        /// This list holds the class's own type, so the DTO is recursive: an empty list marks a
        /// leaf, and only the data limits how deep the tree goes.
        /// </summary>
        [DataMember()]
        [ProtoMember(6)]
        public List<CodeForCodeSetResourcesReportDto> ChildCodes { get; set; } = new List<CodeForCodeSetResourcesReportDto>();
    }
}
