/*
 * Response returning a list of ProjectMessageDto entries along with the error and info message
 * lists.
 */
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Projects.Query
{
    [ProtoContract]
    [DataContract(IsReference = true)]
    public class GetProjectMessagesResponse : ResponseBase
    {
        /// <summary>
        /// Initialized empty so a response with no messages exposes an empty list, not null, when
        /// constructed in code.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public List<ProjectMessageDto> ProjectMessages { get; set; } = new List<ProjectMessageDto>();

        [ProtoMember(1000)]
        [DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [ProtoMember(1001)]
        [DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
