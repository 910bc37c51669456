/*
 * Response carrying only error and info messages; success follows ResponseBase and is true when
 * there are no error messages.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.WebServices.Shared;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos;

namespace Calretec.ExpertEstimation.WebServices.SpreadGroup
{
  [ProtoContract]
  [DataContract]
  public class ReInsertGroupsResponse : ResponseBase
  {
    [ProtoMember(1000)]
    [DataMember]
    public override List<ResponseMessage> ErrorMessages { get; set; }
    [ProtoMember(1001)]
    [DataMember]
    public override List<ResponseMessage> InfoMessages { get; set; }
  }
}
