/*
 * Forms the top level of a cost estimates report as a ReportDto subtype. It holds a flat list of
 * schedule items, the resources, the matrix items used, the resource types present and the known
 * user-defined columns, each as its own serializable list.
 */
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Dtos.Reports.Resources;
using Calretec.ExpertEstimation.Enums;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Reports
{
    [DataContract]
    [ProtoContract]
    public class CostEstimatesReportDto : ReportDto
    {
        /// <summary>
        /// Parameterless constructor for serializers and simple callers; it passes the base an
        /// empty message list and an empty tender number.
        /// </summary>
        public CostEstimatesReportDto() : base(new List<ProjectMessageDto>(), String.Empty)
        {

        }
        /// <summary>
        /// Passes the messages and the tender number straight through to ReportDto.
        /// </summary>
        public CostEstimatesReportDto(IEnumerable<ProjectMessageDto> projectMessages, string projectTenderNumber) : base(projectMessages, projectTenderNumber)
        {
        }

        [DataMember()]
        [ProtoMember(1)]
        public List<CostScheduleItemReportDto> Items { get; set; } = new List<CostScheduleItemReportDto>();

        [DataMember()]
        [ProtoMember(2)]
        public List<ResourceForReportDto> Resources { get; set; } = new List<ResourceForReportDto>();

        [DataMember()]
        [ProtoMember(3)]
        public List<MatrixItemReportDto> UsedMatrixItems { get; set; } = new List<MatrixItemReportDto>();

        [DataMember()]
        [ProtoMember(4)]
        public List<ResourceType> ResourceTypes { get; set; } = new List<ResourceType>();

        [DataMember()]
        [ProtoMember(5)]
        public List<CostEstimatesReportUserDefinedColumnDto> KnownUserDefinedColumns { get; set; } = new List<CostEstimatesReportUserDefinedColumnDto>();
    }
}
