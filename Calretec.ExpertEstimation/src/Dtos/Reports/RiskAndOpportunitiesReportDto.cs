/*
 * Result object for the risk and opportunities report: a ReportDto that adds a list of item rows,
 * which starts empty.
 */
using System.Runtime.Serialization;
using ProtoBuf;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Dtos.Projects;

namespace Calretec.ExpertEstimation.Dtos.Reports
{
    [DataContract]
    [ProtoContract]
    public class RiskAndOpportunitiesReportDto : ReportDto
    {
        /// <summary>
        /// Initializes a new instance of RiskAndOpportunitiesReportDto classs.
        /// </summary>
        public RiskAndOpportunitiesReportDto()
            : base(new List<ProjectMessageDto>(), string.Empty)
        { }

        /// <summary>
        /// Initializes a new instance of RiskAndOpportunitiesReportDto classs.
        /// </summary>
        public RiskAndOpportunitiesReportDto(IEnumerable<ProjectMessageDto> projectMessages, string tenderNumber)
            : base(projectMessages, tenderNumber)
        { }

        [DataMember]
        [ProtoMember(1)]
        public List<RiskAndOpportunitiesReportItemDto> Items { get; set; } = new List<RiskAndOpportunitiesReportItemDto>();
    }
}
