/*
 * Id and display name pair for one resource type, used in lookup lists.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Resources;

[ProtoContract]
[DataContract]
public class ResourceTypeLookupDto
{
    [ProtoMember(1)]
    [DataMember]
    public Guid Id { get; set; }

    [ProtoMember(2)]
    [DataMember]
    public string Name { get; set; }
}
