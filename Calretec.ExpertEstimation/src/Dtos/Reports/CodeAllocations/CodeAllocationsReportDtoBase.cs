/*
 * Abstract base for the code allocation report DTOs, holding an optional code set id and the code
 * set summaries; protobuf-net resolves the two concrete reports as subtypes of this contract.
 */
using Calretec.ExpertEstimation.Dtos.Projects;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Reports.CodeAllocations
{
    [ProtoContract]
    [DataContract]
    [ProtoInclude(5001, typeof(CostScheduleCodeAllocationsReportDto))]
    [ProtoInclude(5002, typeof(ResourceCodeAllocationsReportDto))]
    public abstract class CodeAllocationsReportDtoBase : ReportDto
    {
        [ProtoMember(1000)]
        [DataMember]
        public Guid? CodeSetId { get; set; }

        [ProtoMember(10001, OverwriteList = true)]
        [DataMember]
        public CodeSetSummaryForReportDto[] CodeSets { get; set; } = Array.Empty<CodeSetSummaryForReportDto>();

        protected CodeAllocationsReportDtoBase()
        {
        }

        public CodeAllocationsReportDtoBase(IEnumerable<ProjectMessageDto> projectMessages, string tenderNumber, Guid? codeSetId, CodeSetSummaryForReportDto[] codeSets) : base(projectMessages, tenderNumber)
        {
            CodeSetId = codeSetId;
            // A null argument replaces the empty default array with null.
            CodeSets = codeSets;
        }
    }
}
