/*
 * Carries only a project id under protobuf tag 1; an unassigned id goes out as Guid.Empty.
 */
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Contracts.WebServices.Requests
{
  [ProtoContract]
  [DataContract]
  public class HasProjectSavePointsRequest : IRequest
  {
    [ProtoMember(1)]
    [DataMember]
    public Guid ProjectId { get; set; }
  }
}
