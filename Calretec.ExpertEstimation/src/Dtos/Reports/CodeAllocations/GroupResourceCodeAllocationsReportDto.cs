/*
 * Group resources report extended with a selected code set id and the list of code sets. It is
 * built from project messages and tender number through ProjectGroupResourcesReportDto.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Dtos.Reports.CodeAllocations;
using Calretec.ExpertEstimation.Dtos.Reports.Resources;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Reports.CodeAllocations
{
    [DataContract, ProtoContract]
    public sealed class GroupResourceCodeAllocationsReportDto : ProjectGroupResourcesReportDto
    {
        [DataMember, ProtoMember(1000)]
        public Guid? CodeSetId { get; set; }

        /// <summary>
        /// Starts as an empty array; OverwriteList replaces it with the decoded entries on
        /// deserialization.
        /// </summary>
        [DataMember, ProtoMember(10001, OverwriteList = true)]
        public CodeSetSummaryForReportDto[] CodeSets { get; set; } = Array.Empty<CodeSetSummaryForReportDto>();

        /// <summary>
        /// Private, for the serializers only.
        /// </summary>
        private GroupResourceCodeAllocationsReportDto() { }

        public GroupResourceCodeAllocationsReportDto( IEnumerable<ProjectMessageDto> projectMessages, 
                                        string projectTenderNumber)
            : base(projectMessages, projectTenderNumber)
        { }
    }
}
