/*
 * Links one resource id to the ids of resources that hold a reference to it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Resources;

[ProtoContract]
[DataContract]
public class ResourceWithReferenceDto
{
    [ProtoMember(1), DataMember]
    public Guid ResourceId { get; set; }

    [ProtoMember(2), DataMember]
    public List<Guid> ResourceIdsWithReference { get; set; } = new();
}
