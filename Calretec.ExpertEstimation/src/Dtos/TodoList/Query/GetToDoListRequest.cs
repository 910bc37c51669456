using Calretec.ExpertEstimation.Interfaces;

using ProtoBuf;

using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.TodoList.Query
{
    /// <summary>
    /// An empty request; its type alone selects the to-do list query.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class GetToDoListRequest : IRequest, IRequestResponse
    {
    }
}
