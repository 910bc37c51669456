/*
 * Response with only error and info messages on fields 1000 and 1001; it succeeds when the error
 * list is null or empty.
 */
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos;

namespace Calretec.ExpertEstimation.WebServices.SpreadGroup
{
  [ProtoContract]
  [DataContract]
  public class UpdateDescriptionResponse : ResponseBase
  {
    [ProtoMember(1000)]
    [DataMember]
    public override List<ResponseMessage> ErrorMessages { get; set; }
    [ProtoMember(1001)]
    [DataMember]
    public override List<ResponseMessage> InfoMessages { get; set; }
  }
}
