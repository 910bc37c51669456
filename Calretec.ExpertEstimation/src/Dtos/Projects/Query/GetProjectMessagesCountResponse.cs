/*
 * Response carrying one ProjectMessageCountDto and the error and info message lists, tagged for
 * protobuf-net and DataContractSerializer.
 */
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Projects.Query
{
    [ProtoContract]
    [DataContract(IsReference = true)]
    public class GetProjectMessagesCountResponse : ResponseBase
    {
        /// <summary>
        /// No initializer, so it is null unless assigned; the message lists by contrast start
        /// empty.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public ProjectMessageCountDto ProjectMessagesCount { get; set; }

        [ProtoMember(1000)]
        [DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [ProtoMember(1001)]
        [DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
