/*
 * Groups the resource type lookups that belong to one project, keyed by ProjectId.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Resources;

[ProtoContract]
[DataContract]
public class ResourceTypesForProjectDto
{
    [ProtoMember(1)]
    [DataMember]
    public Guid ProjectId { get; set; }

    /// <summary>
    /// Defaults to an empty list.
    /// </summary>
    [ProtoMember(2)]
    [DataMember]
    public List<ResourceTypeLookupDto> ResourceTypes { get; set; } = new();
}
