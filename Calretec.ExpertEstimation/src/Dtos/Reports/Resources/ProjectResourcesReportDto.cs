/*
 * Report DTO for a single project's resources: the resource rows, the categories grouping them,
 * the project total, user-defined column headings, units and carbon factors. It uses the same
 * resource row type, ResourceForReportDto, as the group resources report, and also the same column
 * and carbon factor shapes.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.CarbonProfiles;
using Calretec.ExpertEstimation.Dtos.Projects;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Reports.Resources;

[DataContract]
[ProtoContract]
public class ProjectResourcesReportDto : ReportDto
{
    [ProtoMember(1)] [DataMember] public List<ResourceForReportDto> ProjectResources { get; set; } = new();

    /// <summary>
    /// Each category lists its resources by name through ResourceNames, not by ResourceId.
    /// </summary>
    [ProtoMember(2)] [DataMember]
    public List<ProjectResourcesReportResourceCategoriesDto> ProjectResourceCategories { get; set; } = new();

    [ProtoMember(3)] [DataMember] public decimal ProjectTotal { get; set; }

    [ProtoMember(4)] [DataMember] public Dictionary<Guid, string> UserDefinedColumns { get; set; } = new();

    [ProtoMember(5)] [DataMember] public List<string> Units { get; set; } = new();

    [ProtoMember(6)] [DataMember] public CarbonFactorDto[] CarbonFactors { get; set; } = Array.Empty<CarbonFactorDto>();

    /// <summary>
    /// Parameterless constructor so serializers can create an instance; it hands the base an empty
    /// message list.
    /// </summary>
    public ProjectResourcesReportDto() : base(new List<ProjectMessageDto>(), string.Empty)
    {
    }

    public ProjectResourcesReportDto(IEnumerable<ProjectMessageDto> projectMessages,
        string projectTenderNumber) : base(
        projectMessages, projectTenderNumber)
    {
    }
}
