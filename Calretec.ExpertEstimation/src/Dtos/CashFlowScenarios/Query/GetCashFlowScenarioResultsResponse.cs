/*
 * Returns one scenario's calculated cash flow results plus the ResponseBase error and info message
 * lists.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.CashFlowScenarios.Query
{
    [ProtoContract,DataContract]
    public class GetCashFlowScenarioResultsResponse : ResponseBase
    {
        /// <summary>
        /// Has no initializer, so it stays null when not set. It is also null after deserializing a
        /// message that omitted it.
        /// </summary>
        [ProtoMember(1), DataMember]
        public CalculatedCashFlowScenarioResultDto CalculatedCashFlowScenarioResultDto { get; set; }

        [ProtoMember(1000), DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [ProtoMember(1001), DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
