/*
 * Top-level payload of the subcontractor details report, holding the comparisons, the resources
 * used in them, and a flag for whether parent and heading items are shown.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Dtos.Reports.Resources;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Reports.SubcontractorComparisons
{
    [DataContract]
    [ProtoContract]
    public class SubcontractorComparisonSubcontractorDetailsReportDto : ReportDto
    {
        [DataMember]
        [ProtoMember(1)]
        public SubcontractorComparisonSubcontractorDetailsReportComparisonDto[] Comparisons { get; set; } = Array.Empty<SubcontractorComparisonSubcontractorDetailsReportComparisonDto>();

        [DataMember]
        [ProtoMember(2)]
        public ResourceForReportDto[] Resources { get; set; } = Array.Empty<ResourceForReportDto>();

        /// <summary>
        /// Passes an empty message list and an empty tender number to the base so that serializers
        /// needing a default constructor can build an instance.
        /// </summary>
        public SubcontractorComparisonSubcontractorDetailsReportDto() : base(new List<ProjectMessageDto>(), string.Empty) { }

        public SubcontractorComparisonSubcontractorDetailsReportDto(IEnumerable<ProjectMessageDto> projectMessages, string projectTenderNumber) : base(projectMessages, projectTenderNumber) { }

        [DataMember]
        [ProtoMember(3)]
        public bool ShowParentAndHeadingItems { get; set; }
    }
}
