/*
 * Carries a direct cost question-defines search result and the error and info messages of that
 * search.
 */
namespace Calretec.ExpertEstimation.Dtos.Search.Query;

using ProtoBuf;
using Calretec.ExpertEstimation.WebServices.Shared;
using System.Collections.Generic;
using System.Runtime.Serialization;

[ProtoContract]
[DataContract]
public class SearchDirectCostCostEstimatesQuestionDefinesResponse : ResponseBase {
    /// <summary>
    /// Null until set, since nothing initializes it; a response with only messages leaves it unset.
    /// </summary>
    [ProtoMember(1)]
    [DataMember]
    public DirectCostCostEstimatesQuestionDefinesSearchResultsDto Result { get; set; }

    /// <summary>
    /// These overrides carry protobuf tags 1000 and 1001 and start as empty lists.
    /// </summary>
    [ProtoMember(1000)]
    [DataMember]
    public override List<ResponseMessage> ErrorMessages { get; set; } = new();
    [ProtoMember(1001)]
    [DataMember]
    public override List<ResponseMessage> InfoMessages { get; set; } = new();
}
