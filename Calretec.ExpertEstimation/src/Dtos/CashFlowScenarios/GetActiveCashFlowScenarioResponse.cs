/*
 * Returns a project's active cash flow scenario plus the ResponseBase error and info message
 * lists.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.CashFlowScenarios
{
    [ProtoContract,DataContract]
    public class GetActiveCashFlowScenarioResponse: ResponseBase
    {
        [ProtoMember(1000), DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [ProtoMember(1001), DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();

        /// <summary>
        /// Starts null, and protobuf-net writes nothing for null, so callers must handle a null
        /// scenario after deserialization.
        /// </summary>
        [ProtoMember(1),DataMember]
        public CashFlowScenarioDto ActiveCashFlowScenario { get; set; } = null;

    }
}
