/*
 * Concrete response with only the error and info message lists, bound to protobuf fields 1000 and
 * 1001; success comes from ResponseBase.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.Dtos;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Shared
{
  [ProtoContract]
  [DataContract]
  public sealed class StandardResponse : ResponseBase
  {
    [ProtoMember(1000)]
    [DataMember]
    public override List<ResponseMessage> ErrorMessages { get; set; }
    [ProtoMember(1001)]
    [DataMember]
    public override List<ResponseMessage> InfoMessages { get; set; }
  }
}
