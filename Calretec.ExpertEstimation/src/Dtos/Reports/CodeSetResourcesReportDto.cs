/*
 * Top-level payload of the code-set resources report, built on ReportDto like the other code-set
 * reports. Codes holds the code rows of type CodeForCodeSetResourcesReportDto, and ResourceTypes
 * names the resource columns as strings. Rate and Unit are optional.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.Projects;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Reports
{
    [DataContract]
    [ProtoContract]
    public class CodeSetResourcesReportDto : ReportDto
    {
        [DataMember]
        [ProtoMember(1)]
        public Guid Id { get; set; }
        [DataMember]
        [ProtoMember(2)]
        public string? Name { get; set; }
        [DataMember]
        [ProtoMember(3)]
        public string? Description { get; set; }
        [DataMember]
        [ProtoMember(4)]
        public List<CodeSetSummaryForReportDto> CodeSets { get; set; } = new List<CodeSetSummaryForReportDto>();
        [DataMember]
        [ProtoMember(5)]
        public List<CodeForCodeSetResourcesReportDto> Codes { get; set; } = new List<CodeForCodeSetResourcesReportDto>();
        [DataMember]
        [ProtoMember(6)]
        public List<string> ResourceTypes { get; set; } = new List<string>();
        [DataMember]
        [ProtoMember(7)]
        public decimal? Rate { get; set; }
        [DataMember]
        [ProtoMember(8)]
        public string? Unit { get; set; }

        /// <summary>
        /// Forwards an empty message list and string.Empty, so building the report with no
        /// arguments still gives the base non-null values.
        /// </summary>
        public CodeSetResourcesReportDto() : base(new List<ProjectMessageDto>(), string.Empty)
        {
        }

        public CodeSetResourcesReportDto(IEnumerable<ProjectMessageDto> projectMessages, string projectTenderNumber) : base(projectMessages, projectTenderNumber)
        {
        }
    }
}
