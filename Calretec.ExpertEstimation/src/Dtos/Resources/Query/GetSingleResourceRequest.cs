/*
 * Request for one resource, selected by its Guid id.
 */
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Resources.Query;

[ProtoContract]
[DataContract]
public class GetSingleResourceRequest : IRequest, IRequestResponse
{
    [ProtoMember(1)]
    [DataMember]
    public Guid ResourceId { get; set; }
}
