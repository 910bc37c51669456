using Calretec.ExpertEstimation.Dtos.TodoList.Query;
using ProtoBuf;
using ProtoBuf.ServiceModel;
using System.ServiceModel;

namespace Calretec.ExpertEstimation.WebServices.Contracts
{
    [ProtoContract]
    [ServiceContract(Name = "TodoListQuery")]
    public interface ITodoListQueryService
    {
        /// <summary>
        /// ProtoBehavior makes protobuf-net serialize this operation's request and response.
        /// </summary>
        [OperationContract]
        [ProtoBehavior]
        GetToDoListResponse GetTodoList(GetToDoListRequest request);
    }
}
