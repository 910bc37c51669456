/*
 * Code allocations report over resource lines. The base class carries project messages, tender
 * number, code set id and code sets, and this class adds the resource line array.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Dtos.Reports.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Reports.CodeAllocations
{
    [DataContract, ProtoContract]
    public sealed class ResourceCodeAllocationsReportDto : CodeAllocationsReportDtoBase
    {
        [DataMember, ProtoMember(1, OverwriteList = true)]
        public ResourceCodeAllocationsReportLineDto[] Lines { get; set; } = Array.Empty<ResourceCodeAllocationsReportLineDto>();

        /// <summary>
        /// For deserialization only; Lines starts as an empty array.
        /// </summary>
        private ResourceCodeAllocationsReportDto() { }

        public ResourceCodeAllocationsReportDto( IEnumerable<ProjectMessageDto> projectMessages,
                                                 string tenderNumber, 
                                                 Guid? codeSetId,
                                                 IEnumerable<ResourceCodeAllocationsReportLineDto> lines, 
                                                 CodeSetSummaryForReportDto[] codeSets)
            : base(projectMessages, tenderNumber, codeSetId, codeSets)
        {
            // Materialises the sequence once into an array; a null argument throws
            // ArgumentNullException from ToArray.
            Lines = lines.ToArray();
        }
    }
}
