/*
 * Groups one comparison of the subcontractor details report with the subcontractors being compared
 * and the items they price.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Reports.SubcontractorComparisons
{
    [DataContract]
    [ProtoContract]
    public class SubcontractorComparisonSubcontractorDetailsReportComparisonDto
    {
        [DataMember]
        [ProtoMember(1)]
        public Guid Id { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public string Name { get; set; }

        [DataMember]
        [ProtoMember(3)]
        public string Description { get; set; }

        /// <summary>
        /// Both arrays start empty. The subcontractor entries and items refer back here through
        /// their ComparisonId values, which nothing in this class checks against Id.
        /// </summary>
        [DataMember]
        [ProtoMember(4)]
        public SubcontractorComparisonSubcontractorDetailsReportSubcontractorDto[] Subcontractors { get; set; } = Array.Empty<SubcontractorComparisonSubcontractorDetailsReportSubcontractorDto>();

        [DataMember]
        [ProtoMember(5)]
        public SubcontractorComparisonSubcontractorDetailsReportItemDto[] Items { get; set; } = Array.Empty<SubcontractorComparisonSubcontractorDetailsReportItemDto>();
    }
}
