/*
 * Sends two separate Guids, a project id and an external project id, as tags 1 and 2; each is
 * Guid.Empty when not set.
 */
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Contracts.WebServices.Requests
{
  [ProtoContract]
  [DataContract]
  public class HasAccessRequest : IRequest
  {
    [ProtoMember(1)]
    [DataMember]
    public Guid ProjectId { get; set; }

    [ProtoMember(2)]
    [DataMember]
    public Guid ExternalProjectId { get; set; }
  }
}
