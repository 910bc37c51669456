/*
 * Generic response returning conflicting items of type TDto alongside the shared error and info
 * message lists.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.Dtos;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Shared.Responses
{
  [DataContract]
  [ProtoContract]
  public sealed class GetConflictsResponse<TDto> : ResponseBase
  {

    /// <summary>
    /// Field 1 with OverwriteList replaces the initial empty list on deserialization rather than
    /// appending to it.
    /// </summary>
    [DataMember]
    [ProtoMember(1, OverwriteList = true)]
    public IEnumerable<TDto> Conflicts { get; set; } = new List<TDto>();

    /// <summary>
    /// The base constructor replaces these initializers with fresh empty lists, so both lists start
    /// empty either way.
    /// </summary>
    [DataMember]
    [ProtoMember(1001)]
    public override List<ResponseMessage> ErrorMessages { get; set; } = new();

    [DataMember]
    [ProtoMember(1002)]
    public override List<ResponseMessage> InfoMessages { get; set; } = new();
  }
}
