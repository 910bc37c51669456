/*
 * Returns a cost estimate per group resource, keyed by Guid, plus the error and info message
 * lists, for protobuf-net and DataContract serialization.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.WebServices.Shared;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Resource
{
  [ProtoContract]
  [DataContract]
  public class GroupResourceClearCostEstimateResponse : ResponseBase
  {
    /// <summary>
    /// Member order in source does not matter to protobuf-net; the tags 1000, 1001 and 1 fix each
    /// field on the wire.
    /// </summary>
    [ProtoMember(1000)]
    [DataMember]
    public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

    [ProtoMember(1001)]
    [DataMember]
    public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage> { };

    /// <summary>
    /// protobuf-net writes the dictionary as repeated key/value pairs under tag 1; an empty
    /// dictionary writes no entries.
    /// </summary>
    [ProtoMember(1)]
    [DataMember]
    public Dictionary<Guid, CostEstimateDto> RestoreEstimatePerGroupResource { get; set; } =
      new Dictionary<Guid, CostEstimateDto>();
  }
}
