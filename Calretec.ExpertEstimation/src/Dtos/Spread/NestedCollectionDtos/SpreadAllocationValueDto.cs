/*
 * Wraps a per-resource-type allocation map so it can serve as a dictionary value in other
 * contracts, and an entry may exist with a null amount.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Dtos.Spread.NestedCollectionDtos
{
    [DataContract]
    [ProtoContract]
    public sealed class SpreadAllocationValueDto
    {
        [DataMember]
        [ProtoMember(1, OverwriteList = true)]
        public Dictionary<ResourceType, decimal?> SpreadAllocationValueByResourceType { get; set; } = new Dictionary<ResourceType, decimal?>();
    }
}
