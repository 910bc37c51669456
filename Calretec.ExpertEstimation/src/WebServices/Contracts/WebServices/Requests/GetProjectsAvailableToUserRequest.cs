/*
 * Pairs one user id, tag 1, with a list of project ids, tag 2, in a single IRequest.
 */
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Contracts.WebServices.Requests
{
  [ProtoContract]
  [DataContract]
  public class GetProjectsAvailableToUserRequest : IRequest
  {
    [ProtoMember(1)]
    [DataMember]
    public Guid UserId { get; set; }

    /// <summary>
    /// Initialized empty so ids can be added at once; on decode OverwriteList assigns a new list
    /// instead of appending to this one.
    /// </summary>
    [ProtoMember(2, OverwriteList = true)]
    [DataMember]
    public List<Guid> ProjectIds { get; set; } = new List<Guid>();
  }
}
