/*
 * Top-level payload of the code-set item summary report, built on ReportDto, which receives the
 * project messages and tender number through either constructor. Codes holds the code rows, and
 * each row nests schedule and overhead items, then resources and estimate lines. DirectItems and
 * OverheadItems hold cost schedule items at report level. Every list starts empty when the object
 * is built through a constructor.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Dtos.Reports.Resources;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Reports
{
    [DataContract]
    [ProtoContract]
    public class CodeSetItemSummaryReportDto : ReportDto
    {
        /// <summary>
        /// Passes an empty message list and string.Empty to the base, so a no-argument construction
        /// still hands ReportDto non-null values.
        /// </summary>
        public CodeSetItemSummaryReportDto() : base(new List<ProjectMessageDto>(), string.Empty)
        {
        }

        public CodeSetItemSummaryReportDto(IEnumerable<ProjectMessageDto> projectMessages, string projectTenderNumber) : base(projectMessages, projectTenderNumber)
        {
        }

        [DataMember]
        [ProtoMember(1)]
        public Guid Id { get; set; }
        [DataMember]
        [ProtoMember(2)]
        public string Name { get; set; }
        [DataMember]
        [ProtoMember(3)]
        public string Description { get; set; }
        [DataMember]
        [ProtoMember(4)]
        public List<ResourceForReportDto> Resources { get; set; } = new List<ResourceForReportDto>();
        [DataMember]
        [ProtoMember(5)]
        public List<CostScheduleItemReportDto> DirectItems { get; set; } = new List<CostScheduleItemReportDto>();
        [DataMember]
        [ProtoMember(6)]
        public List<CostScheduleItemReportDto> OverheadItems { get; set; } = new List<CostScheduleItemReportDto>();
        /// <summary>
        /// Resource type names are plain strings here, while the nested rows key their totals by
        /// the ResourceType enum.
        /// </summary>
        [DataMember]
        [ProtoMember(7)]
        public List<string> ResourceTypes { get; set; } = new List<string>();
        [DataMember]
        [ProtoMember(8)]
        public List<CodeSetSummaryForReportDto> CodeSets { get; set; } = new List<CodeSetSummaryForReportDto>();
        [DataMember]
        [ProtoMember(9)]
        public List<CodeForCodeSetItemSummaryReportDto> Codes { get; set; } = new List<CodeForCodeSetItemSummaryReportDto>();
        [DataMember]
        [ProtoMember(10)]
        public string? Unit { get; set; }
        [DataMember]
        [ProtoMember(11)]
        public decimal? Rate { get; set; }
    }
}
