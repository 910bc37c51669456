/*
 * Returns a list of RemoveResourceUnitPerUnitRequestDto items in tag 1 beside the error and info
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
  public class InsertResourceUnitPerUnitResponse : ResponseBase
  {
    /// <summary>
    /// Starts empty; without OverwriteList, protobuf-net appends decoded items to the existing
    /// list, which is empty on a new instance.
    /// </summary>
    [ProtoMember(1)]
    [DataMember]
    public List<RemoveResourceUnitPerUnitRequestDto> Requests { get; set; } =
      new List<RemoveResourceUnitPerUnitRequestDto>();

    [ProtoMember(1000)]
    [DataMember]
    public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

    [ProtoMember(1001)]
    [DataMember]
    public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
  }
}
