/*
 * Persistable owner of escalation activity result shards with a nullable cash-flow scenario id.
 * SetActivityResults takes results along with a scenario id, and summarised values are exposed
 * both overall and for a given set of ids.
 */
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Entities.EscalationAggregate
{
    public interface IEscalationActivityResults : IGetPersisted, IShardOwner<IEscalationActivityResult>
    {
        void SetActivityResults(IEnumerable<EscalationActivityResult> activityResults, Guid scenarioId);
        Guid? CashFlowScenarioId { get; }

        EscalatedResourceValue GetSummarisedEscalationValuesResultsForScheduleIds(HashSet<Guid> ids);
        EscalatedResourceValue SummarisedResourceEscalationValues { get; }
    }
}
