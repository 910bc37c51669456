/*
 * Keeps the escalation results of each cash-flow scenario in a project, plus the result most
 * recently passed in as active. SetEscalationResults is the path that avoids a second entry for
 * the same scenario id: it updates an existing entry in place or appends a new one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.ProjectMessageTypes;

namespace Calretec.ExpertEstimation.Domain.Entities.EscalationAggregate
{
    public class EscalationResults : CalculatedAggregateWithinAProject, IEscalationResults
    {
        public EscalationResults(Guid projectId) : base(projectId)
        {
            ScenarioResults = new List<IEscalationResult>();
        }

        [JsonConstructor]
        public EscalationResults(Guid projectId, List<IEscalationResult> scenarioResults, DateTimeOffset? lastCalculated, IEscalationResult activeScenarioResult) : base(projectId, lastCalculated)
        {
            ActiveScenarioResult = activeScenarioResult;
            ScenarioResults = scenarioResults;
        }

        public List<IEscalationResult> ScenarioResults { get; private set; }

        public IEscalationResult ActiveScenarioResult { get; set; }
        /// <summary>
        /// An existing entry for the same scenario keeps its object and gets only its activity
        /// results replaced. ActiveScenarioResult is then set to the passed object, which can be a
        /// different instance from the one held in ScenarioResults.
        /// </summary>
        public void SetEscalationResults(IEscalationResult scenarioResult, ProjectMessage[] projectMessages)
        {
            var existingScenarioResult = ScenarioResults.FirstOrDefault(r => r.CashFlowScenarioId == scenarioResult.CashFlowScenarioId);

            if (existingScenarioResult != null)
                existingScenarioResult.SetActivityResults(scenarioResult.ActivityResults);
            else
                ScenarioResults.Add(scenarioResult);

            ActiveScenarioResult = scenarioResult;
        }

        /// <summary>
        /// Empties the scenario list only; ActiveScenarioResult keeps its current value.
        /// </summary>
        public void ClearResults()
        {
            ScenarioResults.Clear();
        }
    }
}
