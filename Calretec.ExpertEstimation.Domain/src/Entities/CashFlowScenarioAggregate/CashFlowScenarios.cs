using Newtonsoft.Json;
using Calretec.ExpertEstimation.Domain.Facts.CashFlowScenarios;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Entities.CashFlowScenarioAggregate
{
    /// <summary>
    /// The aggregate for all Cash Flow Scenarios associated with a Project.
    /// </summary>
    [ProtoContract(Surrogate = typeof(CashFlowScenariosSurrogate))]
    public class CashFlowScenarios : OneToOneAggregateOfAProject, IGetPersisted
    {
        private readonly List<CashFlowScenario> _scenarios;

        public CashFlowScenarios()
        {
            _scenarios = new List<CashFlowScenario>();
        }

        public CashFlowScenarios(Guid projectId) : base(projectId)
        {
            _scenarios = new List<CashFlowScenario>();
        }

        [JsonConstructor]
        public CashFlowScenarios(Guid projectId, IEnumerable<CashFlowScenario> scenarios) : this(projectId)
        {
            if (scenarios != null)
            {
                _scenarios.AddRange(scenarios);
            }
        }

        public IEnumerable<CashFlowScenario> Scenarios => _scenarios;

        /// <summary>
        /// Creates a new Scenario from parameters provided and returns the created Scenario.
        /// </summary>
        /// <param name="name">The name of the scenario.</param>
        /// <param name="description">Provides additional information about the intended use of the Scenario.</param>
        /// <param name="calendarId">The calendar that the Estimate should use by default.</param>
        /// <param name="options">The options for calculation. If nothing is provided, the default will be used.</param>
        /// <param name="calculationMethod">Indicates whether the Cash Flow is based on RFT Date or Commitment Date.</param>
        /// <param name="startDate">The calculation start date.</param>
        /// <param name="finishDate">The calculation finish date.</param>
        /// <param name="periodLength">The length of forecast period for the Cost Plan.</param>
        /// <param name="codeSetId">The Code Set to be used as activities for allocations.</param>
        public CashFlowScenario CreateScenario(string name, string description, Guid calendarId, CashFlowScenarioOptions options,
            CashFlowCalculationMethod calculationMethod = default(CashFlowCalculationMethod), DateTime? startDate = default(DateTime?), DateTime? finishDate = default(DateTime?),
            CashFlowPeriodLength? periodLength = default(CashFlowPeriodLength?), Guid? codeSetId = default(Guid?))
        {
            string[] scenarioNames = _scenarios.Select(s => s.Name).ToArray();
            // Clashing names get a numbered suffix, compared ignoring case in the current culture,
            // so "Base" beside "base" becomes something like "Base (1)".
            string uniqueName = name.ToUniqueString(scenarioNames, StringComparison.CurrentCultureIgnoreCase, " ({0})");

            // Counted before the add, so only the very first scenario created here becomes active
            // automatically.
            bool firstScenario = scenarioNames.Length == 0; // If this will be the first scenario, set it as the active one.

            ActivitySource activitySource = codeSetId.HasValue ? ActivitySource.CodeSet : ActivitySource.CostSchedule;

            if (options == null)
            {
                options = new CashFlowScenarioOptions(calendarId);
            }

            // The new scenario starts inactive with no activities; a code set id switches the
            // activity source from the cost plan to that code set.
            var scenario = new CashFlowScenario(1, uniqueName, description, false, options, (IEnumerable<Activity>)null, activitySource, codeSetId, calculationMethod, startDate, finishDate, periodLength);
            if (firstScenario)
            {
                // Activation happens before the add and before the fact is raised, so handlers see
                // the scenario already active.
                scenario.SetIsActive(Id, isActive: true);
            }

            _scenarios.Add(scenario);

            DomainFacts.Raise(new CashFlowScenarioCreated(Id, scenario));
            return scenario;
        }

        public void AddScenario(CashFlowScenario scenario)
        {
            // Unlike CreateScenario, a duplicate name is rejected rather than renamed, and the
            // scenario keeps whatever active flag it arrived with.
            if (_scenarios.Any(s => s.Name.Equals(scenario.Name, StringComparison.CurrentCultureIgnoreCase)))
            {
                throw new ExpertEstimationException($"Cannot add Cash Flow Scenario with name {scenario.Name} as the name is already in use.");
            }

            _scenarios.Add(scenario);

            DomainFacts.Raise(new CashFlowScenarioCreated(Id, scenario));
        }

        /// <summary>
        /// Deletes Scenarios by id provided.
        /// </summary>
        /// <param name="ids">The Scenario ids to be deleted.</param>
        /// <exception cref="ExpertEstimationException"></exception>
        public CashFlowScenario[] DeleteScenarios(Guid[] ids)
        {
            // Ids with no matching scenario are ignored; a null ids array throws.
            var removed = _scenarios.Where(s => ids.Contains(s.Id)).ToArray();
            // The whole batch is checked before any removal, so a throw leaves every scenario in place.
            if (removed.Any(r => r.IsActive)) {
                throw new ExpertEstimationException("Cannot delete the active cash flow scenario.");
            }
            foreach (var r in removed) {
                _scenarios.Remove(r);
            }

            // The fact is raised even when nothing matched, with an empty array.
            DomainFacts.Raise(new CashFlowScenariosDeleted(Id, removed));
            return removed;
        }

        public Guid SetActiveScenario(Guid id)
        {
            // Clears the current active scenario first so at most one stays active.
            var activeScenario = GetActiveScenario();
            activeScenario?.SetIsActive(Id, isActive: false);
            // Guid.Empty, or an id that matches nothing, leaves no scenario active.
            if(id != Guid.Empty) {
                _scenarios.FirstOrDefault(s => s.Id == id)?.SetIsActive(Id, isActive: true);
            }

            // Returns the previously active id, or Guid.Empty when there was none, so a caller can
            // restore it.
            return activeScenario == null ? Guid.Empty : activeScenario.Id;
        }

        public CashFlowScenario GetActiveScenario()
        {
            return _scenarios.FirstOrDefault(s => s.IsActive);
        }
    }
}
