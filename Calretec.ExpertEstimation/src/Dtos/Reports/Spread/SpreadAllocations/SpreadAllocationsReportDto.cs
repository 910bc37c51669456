/*
 * Top-level spread allocations report that carries a filter flag and two nested report views,
 * direct-focus and allocated-item-focus. Each view is a ReportDto of its own, and either may be
 * null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.Projects;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Reports.Spread.SpreadAllocations;

[DataContract]
[ProtoBuf.ProtoContract]
public class SpreadAllocationsReportDto : ReportDto
{
    public SpreadAllocationsReportDto() : base(new List<ProjectMessageDto>(), string.Empty)
    {
    }

    public SpreadAllocationsReportDto(IEnumerable<ProjectMessageDto> projectMessages, string tenderNumber) : base(
        projectMessages, tenderNumber)
    {
    }

    /// <summary>
    /// Only a flag: nothing in this class filters the nested item lists.
    /// </summary>
    [ProtoMember(1)] [DataMember] public bool OnlyShowItemsWithAllocations { get; set; }
    [ProtoMember(2)] [DataMember] public DirectFocusSpreadAllocationsReportDto? DirectFocusSpreadAllocationsReport { get; set; }
    [ProtoMember(3)] [DataMember] public AllocatedItemFocusSpreadAllocationsReportDto? AllocatedItemFocusSpreadAllocationsReport { get; set; }
}
