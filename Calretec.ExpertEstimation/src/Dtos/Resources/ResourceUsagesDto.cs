/*
 * Maps resource ids to their usage amounts. A null value lets a resource have an entry without a
 * usage figure.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Resources;

[Serializable, ProtoContract, DataContract]
public class ResourceUsagesDto
{
    [ProtoMember(1), DataMember]
    public Dictionary<Guid, decimal?> ResourceUsageByResourceId { get; set; } = new();
}
