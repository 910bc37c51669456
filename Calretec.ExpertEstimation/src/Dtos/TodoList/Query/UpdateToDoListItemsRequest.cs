using Calretec.ExpertEstimation.Interfaces;

using ProtoBuf;

using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.TodoList.Query
{
    /// <summary>
    /// Carries a whole to-do list to update, sent as protobuf field 1.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class UpdateToDoListItemsRequest : IRequest, IRequestResponse
    {
        [DataMember]
        [ProtoMember(1)]
        public TodoListDto ToDoList { get; set; }
    }
}
