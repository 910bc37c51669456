/*
 * Pairs a resource node id with an inheritance flag and that node's list of dated escalation
 * values.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using Calretec.ExpertEstimation.Enums;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.CashFlowScenarios
{
    [ProtoContract, DataContract]
    public class CashFlowScenarioResourceNodeEscalationOptionsDto
    {
        [ProtoMember(1), DataMember]
        public Guid Id { get; set; }

        [ProtoMember(2), DataMember]
        public bool IsInheritingOptions { get; set; }

        /// <summary>
        /// Starts as an empty list. OverwriteList makes protobuf-net replace the list on
        /// deserialization rather than append to it.
        /// </summary>
        [ProtoMember(3, OverwriteList = true), DataMember]
        public List<CashFlowScenarioEscalationValueDto>  EscalationValues { get; set; } = new List<CashFlowScenarioEscalationValueDto>();
    }
}
