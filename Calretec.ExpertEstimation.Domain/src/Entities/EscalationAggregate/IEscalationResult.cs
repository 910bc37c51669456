/*
 * Describes escalation output for one cash flow scenario. It holds per-activity and
 * per-schedule-item results keyed by Guid, plus summarised resource escalation values, either
 * overall or limited to a chosen set of schedule ids.
 */
namespace Calretec.ExpertEstimation.Domain.Entities.EscalationAggregate
{
    using System;
    using System.Collections.Generic;

    using Calretec.ExpertEstimation.Calculations.CalculatedEntities;

    public interface IEscalationResult
    {
        Guid CashFlowScenarioId { get; }

        IDictionary<Guid, IEscalationActivityResult> ActivityResults { get; set; }

        void SetActivityResults(IDictionary<Guid, IEscalationActivityResult> activityResults);

        EscalatedResourceValue SummarisedResourceEscalationValues { get; }

        EscalatedResourceValue GetSummarisedEscalationValuesResultsForScheduleIds(HashSet<Guid> ids);

        IDictionary<Guid, IEscalationScheduleItemResult> ItemResults { get; set; }
    }
}
