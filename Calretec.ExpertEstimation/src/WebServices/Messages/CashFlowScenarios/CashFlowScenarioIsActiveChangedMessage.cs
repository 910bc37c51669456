/*
 * Reports that a cash-flow scenario was switched to active or inactive.
 */
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.CashFlowScenarios
{
    [DataContract]
    [ProtoContract]
    public sealed class CashFlowScenarioIsActiveChangedMessage : ProjectScopedMessage
    {
        [DataMember, ProtoMember(1)]
        public Guid ScenarioId { get; set; }

        /// <summary>
        /// False is the default, so protobuf-net omits it on the wire, and the reader gets false
        /// from the default.
        /// </summary>
        [DataMember, ProtoMember(2)]
        public bool IsActive { get; set; }

        /// <summary>
        /// Parameterless constructor for serializers. The id stays Guid.Empty and IsActive stays
        /// false until set.
        /// </summary>
        public CashFlowScenarioIsActiveChangedMessage()
            : base(Guid.Empty)
        {
        }

        public CashFlowScenarioIsActiveChangedMessage(Guid projectId, Guid scenarioId, bool isActive)
            : base(projectId)
        {
            ScenarioId = scenarioId;
            IsActive = isActive;
        }
    }
}
