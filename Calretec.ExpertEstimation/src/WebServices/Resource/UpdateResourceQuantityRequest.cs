/*
 * Request message holding a batch of quantity updates, one UpdateQuantityRequestDto per item. The
 * list starts empty rather than null, so callers can add entries at once.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Shared;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Resource
{
  [ProtoContract]
  [DataContract]
  public class UpdateResourceQuantityRequest : IRequest
  {
    [ProtoMember(1)]
    [DataMember]
    public List<UpdateQuantityRequestDto> UpdateQuantityRequests { get; set; } = new List<UpdateQuantityRequestDto>();
  }
}
