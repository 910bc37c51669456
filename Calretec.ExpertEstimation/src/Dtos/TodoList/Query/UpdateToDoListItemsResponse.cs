/*
 * Carries only the error and info lists overridden from ResponseBase; both start empty, so they
 * can be enumerated without null checks.
 */
using Calretec.ExpertEstimation.WebServices.Shared;

using ProtoBuf;

using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.TodoList.Query
{
    [ProtoContract, DataContract]
    public class UpdateToDoListItemsResponse : ResponseBase
    {
        [ProtoMember(1000), DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [ProtoMember(1001), DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
