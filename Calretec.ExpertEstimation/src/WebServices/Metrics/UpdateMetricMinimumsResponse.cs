/*
 * Has the same shape as the other message-only metric responses: no payload, just error and info
 * lists that start empty.
 */
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.WebServices.Metrics
{
	[DataContract, ProtoContract]
	public class UpdateMetricMinimumsResponse : ResponseBase
	{
        /// <summary>
        /// DataContractSerializer names these members after the properties ErrorMessages and
        /// InfoMessages, so renaming the properties changes that serialized form.
        /// </summary>
        [DataMember, ProtoBuf.ProtoMember(1000)]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [DataMember, ProtoBuf.ProtoMember(1001)]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
