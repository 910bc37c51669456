/*
 * Code allocations report over cost-schedule lines. The base class holds the project messages,
 * tender number, selected code set id and the available code sets, and this class adds the line
 * array.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.Dtos.Projects;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Reports.CodeAllocations
{
    [DataContract, ProtoContract]
    public sealed class CostScheduleCodeAllocationsReportDto : CodeAllocationsReportDtoBase
    {
        [DataMember, ProtoMember(1, OverwriteList = true)]
        public CostScheduleCodeAllocationsReportLineDto[] Lines { get; set; } = Array.Empty<CostScheduleCodeAllocationsReportLineDto>();

        /// <summary>
        /// Private parameterless constructor for deserialization; Lines then starts as an empty
        /// array.
        /// </summary>
        private CostScheduleCodeAllocationsReportDto() { }

        public CostScheduleCodeAllocationsReportDto( IEnumerable<ProjectMessageDto> projectMessages,
                                                     string tenderNumber,
                                                     Guid? codeSetId, 
                                                     IEnumerable<CostScheduleCodeAllocationsReportLineDto> lines,
                                                     CodeSetSummaryForReportDto[] codeSets)
            : base(projectMessages, tenderNumber, codeSetId, codeSets)
        {
            // ToArray enumerates the lines once and stores a snapshot; a null sequence throws
            // ArgumentNullException.
            Lines = lines.ToArray();
        }
    }

}
