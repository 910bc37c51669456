/*
 * Top-level payload of the code-set report, built on ReportDto. Codes holds the root nodes of the
 * code tree, whose children nest through their own Codes lists. CarbonFactors sits beside the
 * Guid-keyed carbon totals carried on each code. Units and CodeSets list the units and code sets
 * the report covers.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.CarbonProfiles;
using Calretec.ExpertEstimation.Dtos.Projects;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Reports
{
    [DataContract]
    [ProtoContract]
    public class CodeSetReportDto : ReportDto
    {
        [DataMember]
        [ProtoMember(1)]
        public List<CodeSetSummaryForReportDto> CodeSets { get; set; } = new List<CodeSetSummaryForReportDto>();
        [DataMember]
        [ProtoMember(2)]
        public Guid Id { get; set; }
        [DataMember]
        [ProtoMember(3)]
        public string? Name { get; set; }
        [DataMember]
        [ProtoMember(4)]
        public string? Description { get; set; }
        [DataMember]
        [ProtoMember(5)]
        public List<CodeForCodeSetReportDto> Codes { get; set; } = new List<CodeForCodeSetReportDto>();
        [DataMember]
        [ProtoMember(6)]
        public List<string> Units { get; set; } = new List<string>();
        /// <summary>
        /// Array.Empty supplies a shared zero-length array, so an unset value is empty rather than
        /// null.
        /// </summary>
        [DataMember]
        [ProtoMember(7)]
        public CarbonFactorDto[] CarbonFactors { get; set; } = Array.Empty<CarbonFactorDto>();
        
        /// <summary>
        /// Gives the base an empty message list and string.Empty when no project context is
        /// supplied.
        /// </summary>
        public CodeSetReportDto() : base(new List<ProjectMessageDto>(), string.Empty)
        {
        }

        public CodeSetReportDto(IEnumerable<ProjectMessageDto> projectMessages, string projectTenderNumber) : base(projectMessages, projectTenderNumber)
        {
        }
    }
}
