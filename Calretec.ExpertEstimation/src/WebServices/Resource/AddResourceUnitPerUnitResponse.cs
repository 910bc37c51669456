/*
 * Returns a single RemoveResourceUnitPerUnitRequestDto in tag 1 beside the error and info message
 * lists, for protobuf-net and DataContract serialization.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.WebServices.Shared;

namespace Calretec.ExpertEstimation.WebServices.Resource
{
  [ProtoContract]
  [DataContract]
  public class AddResourceUnitPerUnitResponse : ResponseBase
  {
    /// <summary>
    /// The property's type is the remove request DTO, so a caller gets back a request shaped for
    /// removal.
    /// </summary>
    [ProtoMember(1)]
    [DataMember]
    public RemoveResourceUnitPerUnitRequestDto Request { get; set; }

    [ProtoMember(1000)]
    [DataMember]
    public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

    [ProtoMember(1001)]
    [DataMember]
    public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
  }
}
