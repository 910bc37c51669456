/*
 * Reports that a cash-flow scenario in a project has a new description. It carries the scenario id
 * and the description text, and the project id goes to the base.
 */
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.CashFlowScenarios
{
    [DataContract]
    [ProtoContract]
    public sealed class CashFlowScenarioDescriptionChangedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// Tags 1 and 2 are the protobuf wire field numbers. Renumbering them breaks reading of
        /// messages written with the old numbers.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public Guid ScenarioId { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public string ScenarioDescription { get; set; }

        public CashFlowScenarioDescriptionChangedMessage() : base(Guid.Empty) { }

        public CashFlowScenarioDescriptionChangedMessage(Guid projectId, Guid scenarioId, string scenarioDescription) : base(projectId)
        {
            ScenarioId = scenarioId;
            ScenarioDescription = scenarioDescription;
        }
    }
}
