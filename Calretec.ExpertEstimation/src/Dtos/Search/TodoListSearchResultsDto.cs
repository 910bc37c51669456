/*
 * Wraps the to-do list search hits that a response returns.
 */
namespace Calretec.ExpertEstimation.Dtos.Search;

using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

/// <summary>
/// Result container.
/// </summary>
[ProtoContract]
[DataContract]
public class TodoListSearchResultsDto {
    /// <summary>
    /// Starts empty, so a search with no hits gives zero items rather than null.
    /// </summary>
    [ProtoMember(1)]
    [DataMember]
    public List<TodoListSearchResultDto> Results { get; set; } = new();
}
