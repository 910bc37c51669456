/*
 * Returns the result of a direct cost managed-defines search: one results object plus error and
 * info message lists, written both as protobuf-net and as DataContract data.
 */
namespace Calretec.ExpertEstimation.Dtos.Search.Query;

using ProtoBuf;
using Calretec.ExpertEstimation.WebServices.Shared;
using System.Collections.Generic;
using System.Runtime.Serialization;

/// <summary>
/// Response object for search direct cost cost estimates managed defines query
/// </summary>
[ProtoContract]
[DataContract]
public class SearchDirectCostCostEstimatesManagedDefinesResponse : ResponseBase {
    [ProtoMember(1)]
    [DataMember]
    public DirectCostCostEstimatesManagedDefinesSearchResultsDto Result { get; set; }

    /// <summary>
    /// Starts as an empty list, so a new response has no null messages; tags 1000 and 1001 stay
    /// apart from Result's tag 1.
    /// </summary>
    [ProtoMember(1000)]
    [DataMember]
    public override List<ResponseMessage> ErrorMessages { get; set; } = new();
    [ProtoMember(1001)]
    [DataMember]
    public override List<ResponseMessage> InfoMessages { get; set; } = new();
}
