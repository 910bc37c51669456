/*
 * Records, for one code set, how escalation is allocated and, optionally, which code receives it.
 * CashFlowScenarioEscalationOptionsDto copies these values from
 * ICashFlowScenarioEscalationOptions.
 */
using System;
using System.Runtime.Serialization;

using Newtonsoft.Json;
using Calretec.ExpertEstimation.Enums;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.CashFlowScenarios
{
    [ProtoContract, DataContract]
    public class CashFlowScenarioCodeSetEscalationOptionsDto
    {
        [ProtoMember(1), DataMember]
        public Guid CodeSetId { get; set; }

        [ProtoMember(2), DataMember]
        public CodeSetEscalationAllocationType EscalationAllocationType { get; set; }


        /// <summary>
        /// protobuf-net does not write a null id, so it reads back as null.
        /// </summary>
        [ProtoMember(3), DataMember]
        public Guid? AllocatedCodeId { get; set; }

    }
}
