/*
 * Reports a cash-flow scenario's new name.
 */
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.CashFlowScenarios
{
    [DataContract]
    [ProtoContract]
    public sealed class CashFlowScenarioNameChangedMessage : ProjectScopedMessage
    {
        [DataMember, ProtoMember(1)]
        public Guid ScenarioId { get; set; }

        /// <summary>
        /// A null name is not written by protobuf-net and stays null on the reader.
        /// </summary>
        [DataMember, ProtoMember(2)]
        public string ScenarioName { get; set; }

        /// <summary>
        /// Parameterless constructor for serializers. The properties stay at Guid.Empty and null
        /// until filled.
        /// </summary>
        public CashFlowScenarioNameChangedMessage()
            : base(Guid.Empty)
        {
        }

        public CashFlowScenarioNameChangedMessage(Guid projectId, Guid scenarioId, string scenarioName)
            : base(projectId)
        {
            ScenarioId = scenarioId;
            ScenarioName = scenarioName;
        }
    }
}
