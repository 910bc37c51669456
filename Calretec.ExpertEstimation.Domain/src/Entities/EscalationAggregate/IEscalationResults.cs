/*
 * Collects escalation results per scenario and exposes one of them as active. SetEscalationResults
 * takes a scenario result together with the project messages that accompany it.
 */
namespace Calretec.ExpertEstimation.Domain.Entities.EscalationAggregate
{
    using System.Collections.Generic;

    using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
    using Calretec.ExpertEstimation.ProjectMessageTypes;

    public interface IEscalationResults
    {
        List<IEscalationResult> ScenarioResults { get; }

        IEscalationResult ActiveScenarioResult { get; }

        void SetEscalationResults(IEscalationResult scenarioResult, ProjectMessage[] projectMessages);
    }
}
