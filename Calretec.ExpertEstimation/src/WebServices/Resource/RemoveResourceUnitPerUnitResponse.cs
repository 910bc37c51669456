/*
 * Returns a list of InsertResourceUnitPerUnitRequestDto items in tag 1 beside the error and info
 * message lists, for protobuf-net and DataContract serialization.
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
  public class RemoveResourceUnitPerUnitResponse : ResponseBase
  {
    /// <summary>
    /// The element type is the insert request DTO, so the returned items are shaped as insert
    /// requests; the list starts empty.
    /// </summary>
    [ProtoMember(1)]
    [DataMember]
    public List<InsertResourceUnitPerUnitRequestDto> Requests { get; set; } =
      new List<InsertResourceUnitPerUnitRequestDto>();

    [ProtoMember(1000)]
    [DataMember]
    public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

    [ProtoMember(1001)]
    [DataMember]
    public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
  }
}
