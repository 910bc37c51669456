/*
 * Carries a project's calculated cash-flow scenario results as one
 * CalculatedCashFlowScenarioResultDto.
 */
using Calretec.ExpertEstimation.Dtos.CashFlowScenarios;
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.CashFlowScenarios
{
    [ProtoContract, DataContract]
    public sealed class CashFlowScenarioResultsCalculatedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// Used by serializers. Results stays null until a serializer sets it.
        /// </summary>
        public CashFlowScenarioResultsCalculatedMessage()
            : base(Guid.Empty)
        {

        }

        public CashFlowScenarioResultsCalculatedMessage(Guid projectId, CalculatedCashFlowScenarioResultDto results)
            : base(projectId)
        {
            Results = results;
        }

        /// <summary>
        /// Private setter, so only the constructor or a serializer assigns the results.
        /// </summary>
        [DataMember, ProtoMember(1)]
        public CalculatedCashFlowScenarioResultDto Results { get; private set; }
    }
}
