/*
 * Report DTO for a project group's resources, with the resource rows, user-defined column headings
 * keyed by Guid and the carbon factors, serialized through DataContract and protobuf-net.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.CarbonProfiles;
using Calretec.ExpertEstimation.Dtos.Reports.CodeAllocations;
using Calretec.ExpertEstimation.Dtos.Projects;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Reports.Resources;

/// <summary>
/// ProtoInclude registers GroupResourceCodeAllocationsReportDto as a protobuf-net subtype under tag
/// 5001, so a derived instance round-trips when typed as this class; that tag must not clash with
/// this class's member tags.
/// </summary>
[DataContract]
[ProtoContract]
[ProtoInclude(5001, typeof(GroupResourceCodeAllocationsReportDto))]
public class ProjectGroupResourcesReportDto : ReportDto
{
    [ProtoMember(1)] [DataMember] public List<ResourceForReportDto> ProjectResources { get; set; } = new();

    [ProtoMember(2)] [DataMember] public Dictionary<Guid, string> UserDefinedColumns { get; set; } = new();

    /// <summary>
    /// Starts as an empty array, not null.
    /// </summary>
    [ProtoMember(3)] [DataMember] public CarbonFactorDto[] CarbonFactors { get; set; } = Array.Empty<CarbonFactorDto>();

    public ProjectGroupResourcesReportDto() : base(new List<ProjectMessageDto>(), string.Empty)
    {
    }

    public ProjectGroupResourcesReportDto(IEnumerable<ProjectMessageDto> projectMessages,
        string projectTenderNumber) : base(
        projectMessages, projectTenderNumber)
    {
    }
}
