/*
 * Carries a direct cost search result and the error and info messages of that search.
 */
namespace Calretec.ExpertEstimation.Dtos.Search.Query;

using ProtoBuf;
using Calretec.ExpertEstimation.WebServices.Shared;
using System.Collections.Generic;
using System.Runtime.Serialization;

[ProtoContract]
[DataContract]
public class SearchDirectCostCostEstimatesResponse : ResponseBase {
    /// <summary>
    /// Has no initializer, so it stays null until it is set.
    /// </summary>
    [ProtoMember(1)]
    [DataMember]
    public DirectCostCostEstimatesSearchResultsDto Result { get; set; }

    /// <summary>
    /// Both lists start empty rather than null, under protobuf tags 1000 and 1001.
    /// </summary>
    [ProtoMember(1000)]
    [DataMember]
    public override List<ResponseMessage> ErrorMessages { get; set; } = new();
    [ProtoMember(1001)]
    [DataMember]
    public override List<ResponseMessage> InfoMessages { get; set; } = new();
}
