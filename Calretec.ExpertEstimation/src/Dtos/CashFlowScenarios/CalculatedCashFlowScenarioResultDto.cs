/*
 * Wraps one cash flow scenario's calculated output for transport: its id, its name and its list of
 * daily results. GetCashFlowScenarioResultsResponse carries it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using Calretec.ExpertEstimation.Enums;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.CashFlowScenarios
{
    [ProtoContract, DataContract]
    public class CalculatedCashFlowScenarioResultDto
    {
        [ProtoMember(1), DataMember]
        public Guid CashFlowScenarioId { get; set; }

        [ProtoMember(2), DataMember]
        public string CashFlowScenarioName { get; set; }

        /// <summary>
        /// List order is kept on the wire. OverwriteList stops deserialization from appending to
        /// the initial empty list.
        /// </summary>
        [ProtoMember(3, OverwriteList = true), DataMember]
        public List<CalculatedCashFlowDailyResultDto> DailyResults { get; set; } = new List<CalculatedCashFlowDailyResultDto>();

    }
}
