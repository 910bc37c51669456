/*
 * Extends SaveWithIdsThatFailedResponseBase and tags its failed-items map as protobuf member 1000.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.WebServices.Shared;

namespace Calretec.ExpertEstimation.WebServices.Resource
{
  [ProtoContract]
  [DataContract]
  public class UpdateDurationTypesResponse : SaveWithIdsThatFailedResponseBase
  {
    /// <summary>
    /// No initializer, so the map is null unless set; each Guid key maps to an array of strings.
    /// </summary>
    [ProtoMember(1000)]
    [DataMember]
    public override Dictionary<Guid, string[]> FailedUpdatedItems { get; set; }
  }
}
