/*
 * Analysis of a subcontractor comparison, holding a calculated flag and one result per analysed
 * line item. The results array defaults to empty.
 */
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.SubcontractorComparison
{
    [DataContract]
    [ProtoContract]
    public class SubcontractorComparisonAnalysisDto
    {
        [DataMember]
        [ProtoMember(1)]
        public bool IsCalculated { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public SubcontractorComparisonItemAnalysisDto[] Results { get; set; } = Array.Empty<SubcontractorComparisonItemAnalysisDto>();
    }
}
