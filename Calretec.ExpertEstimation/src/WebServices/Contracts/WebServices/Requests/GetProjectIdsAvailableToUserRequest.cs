/*
 * Carries a single user id under protobuf tag 1; if it is left unset, it is Guid.Empty.
 */
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Contracts.WebServices.Requests
{
  [ProtoContract]
  [DataContract]
  public class GetProjectIdsAvailableToUserRequest : IRequest
  {
    [ProtoMember(1)]
    [DataMember]
    public Guid UserId { get; set; }
  }
}
