/*
 * Returns a list of cash flow scenarios plus the ResponseBase error and info message lists under
 * tags 1000 and 1001.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.CashFlowScenarios
{
    [ProtoContract,DataContract]
    public class GetAllCashFlowScenarioResponse : ResponseBase
    {
        /// <summary>
        /// Starts empty, so an empty result reads back as an empty list rather than null.
        /// </summary>
        [ProtoMember(1), DataMember]
        public List<CashFlowScenarioDto> CashFlowScenarios { get; set; } = new List<CashFlowScenarioDto>();

        [ProtoMember(1000), DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [ProtoMember(1001), DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
