/*
 * Announces a newly created cash-flow scenario in a project, carrying the scenario's DTO as
 * protobuf field 1.
 */
using Calretec.ExpertEstimation.Dtos.CashFlowScenarios;
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.CashFlowScenarios
{
    [DataContract]
    [ProtoContract]
    public sealed class CashFlowScenarioCreatedMessage : ProjectScopedMessage
    {
        public CashFlowScenarioCreatedMessage() : base(Guid.Empty) { }

        public CashFlowScenarioCreatedMessage(Guid projectId, CashFlowScenarioDto scenario) : base(projectId)
        {
            Scenario = scenario;
        }

        /// <summary>
        /// The private setter still lets serializers fill the value, but other code can only supply
        /// it through the constructor.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public CashFlowScenarioDto Scenario { get; private set; }
    }
}
