/*
 * Returns a list of project ids under tag 1, together with the ResponseBase error and info message
 * lists that this type overrides to attach its serializer attributes.
 */
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.ProjectManagement;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Contracts.WebServices.Responses
{
  [ProtoContract]
  [DataContract]
  public class GetProjectIdsResponse : ResponseBase
  {
    /// <summary>
    /// Initialized empty so an answer with no ids is an empty list; OverwriteList makes decoding
    /// assign a new list.
    /// </summary>
    [ProtoMember(1, OverwriteList = true)]
    [DataMember]
    public List<Guid> ProjectIds { get; set; } = new List<Guid>();

    [ProtoMember(1000, OverwriteList = true)]
    [DataMember]
    public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

    [ProtoMember(1001, OverwriteList = true)]
    [DataMember]
    public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
  }
}
