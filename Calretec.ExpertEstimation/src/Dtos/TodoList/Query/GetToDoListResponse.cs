/*
 * Returns one to-do list plus the error and info lists overridden from ResponseBase; those lists
 * start empty and use protobuf fields 1000 and 1001.
 */
using Calretec.ExpertEstimation.WebServices.Shared;

using ProtoBuf;

using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.TodoList.Query
{
    [ProtoContract, DataContract]
    public class GetToDoListResponse : ResponseBase
    {
        [ProtoMember(1), DataMember]
        public TodoListDto TodoListDto { get; set; }

        [ProtoMember(1000), DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [ProtoMember(1001), DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
