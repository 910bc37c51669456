/*
 * Wraps the list of take-off calculation sheet search hits that a response returns.
 */
namespace Calretec.ExpertEstimation.Dtos.Search;

using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

[ProtoContract]
[DataContract]
public class TakeOffCalculationSheetsSearchResultsDto {
    /// <summary>
    /// Starts as an empty list, so a search with no hits gives zero items rather than null.
    /// </summary>
    [ProtoMember(1)]
    [DataMember]
    public List<TakeOffCalculationSheetsSearchResultDto> Results { get; set; } = new();
}
