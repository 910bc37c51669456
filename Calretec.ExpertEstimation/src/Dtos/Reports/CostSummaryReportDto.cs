/*
 * Carries the data for a cost summary report: line items, the resource types and units they use,
 * resource usage, an optional direct total, user-defined column names keyed by id, and carbon
 * factors. The class only holds values and passes project messages and the tender number up to
 * ReportDto. DataContract and protobuf-net both read the same members, so each ProtoMember number
 * is that field's wire identity.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.CarbonProfiles;
using Calretec.ExpertEstimation.Dtos.Formatting;
using Calretec.ExpertEstimation.Dtos.Reports.Resources;
using Calretec.ExpertEstimation.Enums;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Reports
{
    [DataContract]
    [ProtoContract]
    public class CostSummaryReportDto : ReportDto
    {
        /// <summary>
        /// OverwriteList makes protobuf-net replace the list's contents on deserialization rather
        /// than append to the list the initializer created.
        /// </summary>
        [DataMember]
        [ProtoMember(1, OverwriteList = true)]
        public List<CostSummaryItemReportDto> Items { get; set; } = new List<CostSummaryItemReportDto>();

        [DataMember]
        [ProtoMember(2, OverwriteList = true)]
        public List<ResourceType> ResourceTypes { get; set; } = new List<ResourceType>();

        [DataMember]
        [ProtoMember(3)]
        public ResourceUsagesForReportsDto ResourceUsage { get; set; }

        [DataMember]
        [ProtoMember(4)]
        public decimal? DirectTotal { get; set; } = null;

        [DataMember]
        [ProtoMember(5, OverwriteList = true)]
        public List<string> Units { get; set; } = new List<string>();

        [DataMember]
        [ProtoMember(6)]
        public Dictionary<Guid, string> UserDefinedColumns { get; set; } = new Dictionary<Guid, string>();

        [DataMember]
        [ProtoMember(7)]
        public CarbonFactorDto[] CarbonFactors { get; set; } = Array.Empty<CarbonFactorDto>();

        public CostSummaryReportDto()
            : base(new List<Projects.ProjectMessageDto>(), string.Empty)
        {

        }

        public CostSummaryReportDto(IEnumerable<Projects.ProjectMessageDto> projectMessages, string projectTenderNumber)
            : base(projectMessages, projectTenderNumber)
        {
        }
    }
}
