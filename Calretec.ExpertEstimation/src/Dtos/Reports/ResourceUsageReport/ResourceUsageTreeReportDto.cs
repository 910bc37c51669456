/*
 * Report DTO whose payload is the list of top-level resource usage tree nodes; the project
 * messages and tender number go to the ReportDto base.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.Projects;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Reports.ResourceUsageReport;

[DataContract]
[ProtoContract]
public class ResourceUsageTreeReportDto : ReportDto
{
    /// <summary>
    /// Parameterless constructor so serializers can create an instance; it hands the base an empty
    /// message list.
    /// </summary>
    public ResourceUsageTreeReportDto() : base(new List<ProjectMessageDto>(), string.Empty)
    {
    }

    public ResourceUsageTreeReportDto(IEnumerable<ProjectMessageDto> projectMessages, string projectTenderNumber) :
        base(projectMessages, projectTenderNumber)
    {
    }

    [ProtoMember(1, OverwriteList = true)] [DataMember] public List<ResourceUsageReportNodeDto> ResourceUsages { get; set; } = new();
}
