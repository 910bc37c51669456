using ProtoBuf;
using ProtoBuf.ServiceModel;
using Calretec.ExpertEstimation.Dtos.TodoList.Query;
using System.ServiceModel;

namespace Calretec.ExpertEstimation.WebServices.Contracts
{
    [ProtoContract]
    [ServiceContract(Name = "TodoListCommand")]
    public interface ITodoListCommandService
    {
        /// <summary>
        /// Item updates go through this single operation, encoded by protobuf-net.
        /// </summary>
        [OperationContract]
        [ProtoBehavior]
        UpdateToDoListItemsResponse UpdateTodoListItems(UpdateToDoListItemsRequest request);
    }
}
