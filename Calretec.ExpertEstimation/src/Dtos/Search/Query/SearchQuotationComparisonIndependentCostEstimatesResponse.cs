/*
 * Carries a quotation comparison independent cost estimate search result and the error and info
 * messages raised by that search.
 */
namespace Calretec.ExpertEstimation.Dtos.Search.Query;

using ProtoBuf;
using Calretec.ExpertEstimation.WebServices.Shared;
using System.Collections.Generic;
using System.Runtime.Serialization;

[ProtoContract]
[DataContract]
public class SearchQuotationComparisonIndependentCostEstimatesResponse : ResponseBase {
    /// <summary>
    /// Stays null until set, since it has no initializer.
    /// </summary>
    [ProtoMember(1)]
    [DataMember]
    public QuotationComparisonIndependentCostEstimateSearchResultsDto Result { get; set; }

    /// <summary>
    /// These lists start empty, under protobuf tags 1000 and 1001, apart from Result's tag 1.
    /// </summary>
    [ProtoMember(1000)]
    [DataMember]
    public override List<ResponseMessage> ErrorMessages { get; set; } = new();
    [ProtoMember(1001)]
    [DataMember]
    public override List<ResponseMessage> InfoMessages { get; set; } = new();
}
