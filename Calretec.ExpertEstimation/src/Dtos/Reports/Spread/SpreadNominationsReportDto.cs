/*
 * Report payload listing spread nominations rows, serializable by both DataContractSerializer and
 * protobuf-net. The parameterless constructor seeds the base with an empty message list and an
 * empty tender number so serializers can create it.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.Projects;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Reports.Spread
{
    [DataContract]
    [ProtoContract]
    public class SpreadNominationsReportDto : ReportDto
    {
        [DataMember]
        [ProtoMember(1)]
        public List<SpreadNominationsReportItemDto> Items { get; set; } = new List<SpreadNominationsReportItemDto>();

        public SpreadNominationsReportDto() : base(new List<ProjectMessageDto>(), string.Empty) { }
        public SpreadNominationsReportDto(IEnumerable<ProjectMessageDto> projectMessages, string projectTenderNumber) : base(projectMessages, projectTenderNumber) { }
    }
}
