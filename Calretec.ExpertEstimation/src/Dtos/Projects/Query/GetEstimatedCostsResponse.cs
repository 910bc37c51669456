/*
 * Response wrapping one EstimatedCostsDto plus the error and info message lists, serializable by
 * protobuf-net and DataContractSerializer alike.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Projects.Query
{
    [ProtoContract]
    [DataContract(IsReference = true)]
    public class GetEstimatedCostsResponse : ResponseBase
    {
        [ProtoMember(1)]
        [DataMember]
        public EstimatedCostsDto EstimatedCosts { get; set; }

        /// <summary>
        /// Tags 1000 and 1001 keep the message lists clear of the low numbers used by payload
        /// fields; changing them breaks readers built against the old tags.
        /// </summary>
        [ProtoMember(1000)]
        [DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [ProtoMember(1001)]
        [DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
