/*
 * Summary report payload listing one entry per subcontractor comparison. The parameterless
 * constructor hands the base an empty message list and an empty tender number, and the list starts
 * empty, so it is not null after construction.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.Projects;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Reports.SubcontractorComparisons
{
    [DataContract]
    [ProtoContract]
    public class SubcontractorComparisonsReportDto : ReportDto
    {
        [DataMember]
        [ProtoMember(1)]
        public List<SubcontractorComparisonsReportItemDto> SubcontractorComparisonItems { get; set; } =
            new List<SubcontractorComparisonsReportItemDto>();

        public SubcontractorComparisonsReportDto() : base(new List<ProjectMessageDto>(), string.Empty) { }
        public SubcontractorComparisonsReportDto(IEnumerable<ProjectMessageDto> projectMessages, string projectTenderNumber) : base(projectMessages, projectTenderNumber) { }
    }
}
