/*
 * Answers a name check with an IsInUse flag, an optional project id and a project name, at tags 1
 * to 3, plus the error and info lists overridden from ResponseBase.
 */
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Contracts.WebServices.Responses
{
  [ProtoContract]
  [DataContract]
  public class IsProjectNameInUseResponse : ResponseBase
  {
    [ProtoMember(1)]
    [DataMember]
    public bool IsInUse { get; set; }

    /// <summary>
    /// Nullable, so it can be left without a value instead of carrying Guid.Empty. protobuf-net
    /// writes nothing for null, and the receiver then sees null.
    /// </summary>
    [ProtoMember(2)]
    [DataMember]
    public Guid? ProjectId { get; set; }

    [ProtoMember(3)]
    [DataMember]
    public string ProjectName { get; set; }

    [ProtoMember(1000, OverwriteList = true)]
    [DataMember]
    public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

    [ProtoMember(1001, OverwriteList = true)]
    [DataMember]
    public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
  }
}
