/*
 * Response carrying a resource flow result plus the inherited error and info message lists, each
 * list starting empty.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.WebServices.Shared;

namespace Calretec.ExpertEstimation.Dtos.Analysis.ResourceFlow
{
    [ProtoContract]
    [DataContract]
    public class ResourceFlowResponse : ResponseBase
    {
        /// <summary>
        /// The class is a DataContract, but no member here has DataMember, so the data contract
        /// serializer writes none of these members and only protobuf-net carries them.
        /// </summary>
        [ProtoMember(1)]
        public ResourceFlowDto ResourceFlowResult { get; set; }

        [ProtoMember(1000)]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [ProtoMember(1001)]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
