/*
 * Holds one dated escalation entry: a percentage change, a rate and a comment. It is a
 * protobuf-net and DataContract message held in a resource node's EscalationValues list.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.CashFlowScenarios
{
    [ProtoContract, DataContract]
    public class CashFlowScenarioEscalationValueDto
    {
        [ProtoMember(1), DataMember]
        public DateTime Date { get; set; }

        [ProtoMember(2), DataMember]
        public decimal PercentChange { get; set; }

        [ProtoMember(3), DataMember]
        public string Comment { get; set; }

        [ProtoMember(4), DataMember]
        public decimal Rate { get; set; }
}
}
