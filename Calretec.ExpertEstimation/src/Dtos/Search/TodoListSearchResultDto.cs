/*
 * Holds one to-do list search hit: the item id, the matched content and a field value, under
 * protobuf tags 1 to 3.
 */
namespace Calretec.ExpertEstimation.Dtos.Search;

using ProtoBuf;
using Calretec.ExpertEstimation.Enums.Search;
using System;
using System.Runtime.Serialization;

[ProtoContract]
[DataContract]
public class TodoListSearchResultDto {
    /// <summary>
    /// Guid.Empty if never set.
    /// </summary>
    [ProtoMember(1)]
    [DataMember]
    public Guid TodoListItemId { get; set; }

    [ProtoMember(2)]
    [DataMember]
    public string Content { get; set; }

    /// <summary>
    /// Defaults to the enum's zero value when unset.
    /// </summary>
    [ProtoMember(3)]
    [DataMember]
    public ToDoListSearchResultField Field { get; set; }
}
