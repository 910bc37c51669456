/*
 * Response carrying a single cost estimate DTO, along with the overridden ResponseBase error and
 * info message lists.
 */
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.SubcontractorComparison.Query
{
    [DataContract]
    [ProtoContract]
    public class GetSubcontractorCostEstimateResponse : ResponseBase
    {
        /// <summary>
        /// This has no default, so it stays null unless set, unlike the message lists.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public CostEstimateDto CostEstimate { get; set; }

        [DataMember]
        [ProtoMember(1000)]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [DataMember]
        [ProtoMember(1001)]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
