/*
 * Response wrapping one WorkflowInfoDto, plus error and info messages, for protobuf-net and
 * DataContractSerializer.
 */
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Projects.Query
{
    [ProtoContract]
    [DataContract(IsReference = true)]
    public class GetWorkflowInfoResponse : ResponseBase
    {
        /// <summary>
        /// No initializer, so this stays null unless the sender assigns it.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public WorkflowInfoDto WorkflowInfo { get; set; }

        /// <summary>
        /// Errors at tag 1000 and infos at 1001, matching every other response here.
        /// </summary>
        [ProtoMember(1000)]
        [DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [ProtoMember(1001)]
        [DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
