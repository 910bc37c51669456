/*
 * Report DTO holding the item rows of the allocated-item-focused spread allocations view;
 * SpreadAllocationsReportDto carries it as one of its two nested views.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.Projects;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Reports.Spread.SpreadAllocations;

[DataContract]
[ProtoBuf.ProtoContract]
public class AllocatedItemFocusSpreadAllocationsReportDto : ReportDto
{
    [ProtoMember(1)] [DataMember] public List<AllocatedItemFocusSpreadAllocationItemDto> Items { get; set; } = new();

    /// <summary>
    /// Parameterless constructor so serializers can create an instance; it hands the base an empty
    /// message list.
    /// </summary>
    public AllocatedItemFocusSpreadAllocationsReportDto() : base(new List<ProjectMessageDto>(), string.Empty)
    {
    }

    public AllocatedItemFocusSpreadAllocationsReportDto(IEnumerable<ProjectMessageDto> projectMessages,
        string projectTenderNumber) : base(projectMessages, projectTenderNumber)
    {
    }
}
