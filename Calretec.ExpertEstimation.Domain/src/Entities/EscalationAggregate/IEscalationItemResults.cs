/*
 * Persistable owner of schedule item escalation shards, exposed read-only as ItemResults;
 * SetItemResults supplies them along with a scenario id, and CashFlowScenarioId is nullable.
 */
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Entities.EscalationAggregate
{
    public interface IEscalationItemResults : IGetPersisted, IShardOwner<IEscalationScheduleItemResult>
    {
        IReadOnlyCollection<IEscalationScheduleItemResult> ItemResults { get; }
        void SetItemResults(IEnumerable<EscalationScheduleItemResult> itemResults, Guid scenarioId);
        Guid? CashFlowScenarioId { get; }
    }
}
