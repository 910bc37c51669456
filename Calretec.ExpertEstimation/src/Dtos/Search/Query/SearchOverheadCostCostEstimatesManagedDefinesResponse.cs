/*
 * Carries an overhead cost managed-defines search result and the error and info messages raised by
 * that search.
 */
namespace Calretec.ExpertEstimation.Dtos.Search.Query;

using ProtoBuf;
using Calretec.ExpertEstimation.WebServices.Shared;
using System.Collections.Generic;
using System.Runtime.Serialization;

[ProtoContract]
[DataContract]
public class SearchOverheadCostCostEstimatesManagedDefinesResponse : ResponseBase {
    /// <summary>
    /// No initializer, so it is null until the result is set.
    /// </summary>
    [ProtoMember(1)]
    [DataMember]
    public OverheadCostCostEstimatesManagedDefinesSearchResultsDto Result { get; set; }

    /// <summary>
    /// These lists are created empty and use protobuf tags 1000 and 1001, which are distinct from
    /// Result.
    /// </summary>
    [ProtoMember(1000)]
    [DataMember]
    public override List<ResponseMessage> ErrorMessages { get; set; } = new();
    [ProtoMember(1001)]
    [DataMember]
    public override List<ResponseMessage> InfoMessages { get; set; } = new();
}
