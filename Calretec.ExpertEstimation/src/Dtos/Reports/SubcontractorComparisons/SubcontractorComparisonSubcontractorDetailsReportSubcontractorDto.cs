/*
 * Represents one subcontractor within a comparison of the subcontractor details report, with its
 * total, selection and self-performing flags, independent estimate mode, comments, exclusion flag,
 * per-item results and independent estimate lines.
 */
using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Enums;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Reports.SubcontractorComparisons
{
    [DataContract]
    [ProtoContract]
    public class SubcontractorComparisonSubcontractorDetailsReportSubcontractorDto
    {
        /// <summary>
        /// Explicit parameterless constructor, which serializers that instantiate through a default
        /// constructor rely on.
        /// </summary>
        public SubcontractorComparisonSubcontractorDetailsReportSubcontractorDto() { }

        [DataMember]
        [ProtoMember(1)]
        public Guid Id { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public Guid ComparisonId { get; set; }

        [DataMember]
        [ProtoMember(3)]
        public string Name { get; set; }

        [DataMember]
        [ProtoMember(4)]
        public string Description { get; set; }

        [DataMember]
        [ProtoMember(5)]
        public decimal Total { get; set; }

        [DataMember]
        [ProtoMember(7)]
        public bool IsSelectedSubcontractor { get; set; }

        [DataMember]
        [ProtoMember(8)]
        public bool IsSelfPerformingSubcontractor { get; set; }

        [DataMember]
        [ProtoMember(10)]
        public CostEstimateCalculationMode IndependentCostEstimateMode { get; set; }

        [DataMember]
        [ProtoMember(11)]
        public string Comments { get; set; }

        [DataMember]
        [ProtoMember(12)]
        public bool IsExcluded { get; set; }

        /// <summary>
        /// ItemResults carries tag 6 and IndependentCostEstimateItems carries tag 9 even though
        /// both are declared last; tags 1 to 12 are each used once across the class.
        /// </summary>
        [DataMember]
        [ProtoMember(6)]
        public SubcontractorComparisonSubcontractorDetailsReportItemResultsDto[] ItemResults { get; set; } = Array.Empty<SubcontractorComparisonSubcontractorDetailsReportItemResultsDto>();

        /// <summary>
        /// OverwriteList makes protobuf-net replace the initial empty array on read rather than add
        /// to it.
        /// </summary>
        [DataMember]
        [ProtoMember(9, OverwriteList = true)]
        public CostEstimateLineReportDto[] IndependentCostEstimateItems { get; set; } = Array.Empty<CostEstimateLineReportDto>();
    }
}
