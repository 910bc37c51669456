/*
 * Answers an access check with two booleans, HasAccess and AllowReadOnlyAccess at tags 1 and 2,
 * beside the error and info lists overridden from ResponseBase.
 */
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Contracts.WebServices.Responses
{
  [ProtoContract]
  [DataContract]
  public class HasAccessResponse : ResponseBase
  {
    [ProtoMember(1)]
    [DataMember]
    public bool HasAccess { get; set; }

    /// <summary>
    /// An independent flag alongside HasAccess; like it, this flag is false when unset.
    /// </summary>
    [ProtoMember(2)]
    [DataMember]
    public bool AllowReadOnlyAccess { get; set; }

    [ProtoMember(1000, OverwriteList = true)]
    [DataMember]
    public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

    [ProtoMember(1001, OverwriteList = true)]
    [DataMember]
    public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
  }
}
