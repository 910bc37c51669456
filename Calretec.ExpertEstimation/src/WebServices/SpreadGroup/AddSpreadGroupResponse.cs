/*
 * Response to adding spread groups, returning the added groups as DTOs along with the shared error
 * and info message lists on fields 1000 and 1001.
 */
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.SpreadGroups;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.SpreadGroup
{
  [ProtoContract]
  [DataContract]
  public class AddSpreadGroupResponse : ResponseBase
  {
    [ProtoMember(1000)]
    [DataMember]
    public override List<ResponseMessage> ErrorMessages { get; set; }
    [ProtoMember(1001)]
    [DataMember]
    public override List<ResponseMessage> InfoMessages { get; set; }
    /// <summary>
    /// Defaults to an empty array rather than null when nothing is added.
    /// </summary>
    [ProtoMember(1)]
    [DataMember]
    public SpreadGroupDto[] AddedItems { get; set; } = new SpreadGroupDto[0];
  }
}
