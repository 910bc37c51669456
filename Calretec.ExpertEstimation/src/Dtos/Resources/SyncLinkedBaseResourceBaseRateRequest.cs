/*
 * Request carrying a resource id and the base rate to sync for linked base resources.
 */
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Resources;

[ProtoContract]
[DataContract]
public class SyncLinkedBaseResourceBaseRateRequest
{
    [ProtoMember(1)]
    [DataMember]
    public Guid Id { get; set; }

    [ProtoMember(2)]
    [DataMember]
    public decimal BaseRate { get; set; }
}
