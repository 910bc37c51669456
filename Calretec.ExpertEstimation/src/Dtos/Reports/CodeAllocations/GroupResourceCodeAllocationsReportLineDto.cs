/*
 * One resource row in a group resources code allocations report. It holds name, description, type
 * category, base and calculated rates, unit, base quantity, use and value in the project, the
 * allocated code and resource type. It also carries nested cost-estimate lines and per-row
 * formatting.
 */
using System;
using System.Runtime.Serialization;
using System.Windows.Media;
using ProtoBuf;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Dtos.Reports.CodeAllocations
{
    [DataContract, ProtoContract]
    public sealed class GroupResourceCodeAllocationsReportLineDto
    {
        [DataMember, ProtoMember(1)]
        public string Name { get; set; }

        [DataMember, ProtoMember(2)]
        public string Description { get; set; }

        [DataMember, ProtoMember(3)]
        public string TypeCategory { get; set; }

        /// <summary>
        /// Numeric columns are nullable, so a row can carry no value instead of zero.
        /// </summary>
        [DataMember, ProtoMember(4)]
        public decimal? BaseRate { get; set; }

        [DataMember, ProtoMember(5)]
        public decimal? CalculatedRate { get; set; }

        [DataMember, ProtoMember(6)]
        public string Unit { get; set; }

        [DataMember, ProtoMember(7)]
        public decimal? BaseQuantity { get; set; }

        [DataMember, ProtoMember(8)]
        public decimal? UseInProject { get; set; }

        [DataMember, ProtoMember(9)]
        public decimal? ValueInProject { get; set; }

        [DataMember, ProtoMember(10)]
        public string AllocatedCode { get; set; }

        [DataMember, ProtoMember(11)]
        public ResourceType ResourceType { get; set; }

        /// <summary>
        /// Defaults to an empty array and is replaced wholesale on deserialization by
        /// OverwriteList.
        /// </summary>
        [DataMember, ProtoMember(12, OverwriteList = true)]
        public CostEstimateCodeAllocationsReportLineDto[] CostEstimateAllocations { get; set; }
            = Array.Empty<CostEstimateCodeAllocationsReportLineDto>();

        [DataMember, ProtoMember(13)]
        public bool IsExcluded { get; set; }

        [DataMember, ProtoMember(14)]
        public bool IsBold { get; set; }

        [DataMember, ProtoMember(15)]
        public bool IsItalics { get; set; }

        [DataMember, ProtoMember(16)]
        public bool IsUnderlined { get; set; }

        /// <summary>
        /// Uses WPF's System.Windows.Media.Color as a nullable struct, where the other code
        /// allocation lines use SerializableColor; it is null when none is set.
        /// </summary>
        [DataMember, ProtoMember(17)]
        public Color? Highlight { get; set; }
    }
}
