/*
 * One resource category in the project resources report: the folder it maps to, its name and path,
 * and the names of the resources filed under it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Reports.Resources;

[DataContract]
[ProtoContract]
public class ProjectResourcesReportResourceCategoriesDto
{
    [ProtoMember(1)] [DataMember] public Guid FolderId { get; set; }

    [ProtoMember(2)] [DataMember] public string? CategoryName { get; set; }

    [ProtoMember(3)] [DataMember] public string? CategoryPath { get; set; }

    /// <summary>
    /// Holds resource names rather than ResourceId values.
    /// </summary>
    [ProtoMember(4)] [DataMember] public List<string> ResourceNames { get; set; } = new();
}
