/*
 * Returns one HasAttachments boolean under tag 1, together with the error and info message lists
 * overridden from ResponseBase.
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
  public class HasAttachmentsResponse : ResponseBase
  {
    [ProtoMember(1)]
    [DataMember]
    public bool HasAttachments { get; set; }

    /// <summary>
    /// Starts empty so handlers can add messages directly; OverwriteList makes protobuf decoding
    /// assign a new list.
    /// </summary>
    [ProtoMember(1000, OverwriteList = true)]
    [DataMember]
    public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

    [ProtoMember(1001, OverwriteList = true)]
    [DataMember]
    public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
  }
}
