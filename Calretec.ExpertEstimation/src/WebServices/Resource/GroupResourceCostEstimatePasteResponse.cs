/*
 * Returns the result of a paste across resources: a cost estimate per resource, the Guids of added
 * lines per resource and a code-set paste context, along with the error and info message lists.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.CodeSets;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.WebServices.Shared;

namespace Calretec.ExpertEstimation.WebServices.Resource
{
  [ProtoContract]
  [DataContract]
  public class GroupResourceCostEstimatePasteResponse : ResponseBase
  {
    /// <summary>
    /// Both dictionaries are keyed by Guid and start empty on a new instance.
    /// </summary>
    [ProtoMember(1)]
    [DataMember]
    public Dictionary<Guid, CostEstimateDto> RestoreEstimatePerResource { get; set; } =
      new Dictionary<Guid, CostEstimateDto>();

    /// <summary>
    /// Each key maps to an array of Guids; a key may map to an empty array.
    /// </summary>
    [ProtoMember(2)]
    [DataMember]
    public Dictionary<Guid, Guid[]> AddedLinesPerResource { get; set; } =
      new Dictionary<Guid, Guid[]>();

    /// <summary>
    /// Not initialized, so it stays null unless the producer sets it.
    /// </summary>
    [ProtoMember(3)]
    [DataMember]
    public CodeSetsPasteContext CodeSetsPasteContext { get; set; }

    [ProtoMember(1000)]
    [DataMember]
    public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

    [ProtoMember(1001)]
    [DataMember]
    public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
  }
}
