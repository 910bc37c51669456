/*
 * Sends a cash-flow scenario's changed options as a whole CashFlowScenarioOptionsDto rather than
 * field by field.
 */
using Calretec.ExpertEstimation.Dtos.CashFlowScenarios;
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.CashFlowScenarios
{
    [DataContract]
    [ProtoContract]
    public sealed class CashFlowScenarioOptionsChangedMessage : ProjectScopedMessage
    {
        [DataMember, ProtoMember(1)]
        public Guid ScenarioId { get; set; }

        /// <summary>
        /// Holds the sender's object itself. A null value writes nothing under protobuf and arrives
        /// as null.
        /// </summary>
        [DataMember, ProtoMember(2)]
        public CashFlowScenarioOptionsDto ScenarioOptions { get; set; }

        /// <summary>
        /// Parameterless constructor for serializers. The id stays Guid.Empty and the options stay
        /// null until set.
        /// </summary>
        public CashFlowScenarioOptionsChangedMessage()
            : base(Guid.Empty)
        {
        }

        public CashFlowScenarioOptionsChangedMessage(
            Guid projectId,
            Guid scenarioId,
            CashFlowScenarioOptionsDto scenarioOptions)
            : base(projectId)
        {
            ScenarioId = scenarioId;
            ScenarioOptions = scenarioOptions;
        }
    }
}
