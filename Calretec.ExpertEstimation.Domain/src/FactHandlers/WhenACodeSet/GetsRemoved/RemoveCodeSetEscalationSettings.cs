/*
 * Removes the escalation settings of deleted code sets from the project's cash flow scenarios. The
 * scenarios are loaded for write through the unit of work. Only scenarios with at least one code
 * set escalation option naming a removed code set are touched. For each of these, a new escalation
 * options object keeps the same flags and resource node options and drops the removed code sets'
 * options. It is set on the scenario, and a CashFlowScenarioOptionsChanged fact is raised for the
 * handlers of that fact.
 */
using Calretec.ExpertEstimation.Domain.Entities.CashFlowScenarioAggregate;
using Calretec.ExpertEstimation.Domain.Facts.CashFlowScenarios;
using Calretec.ExpertEstimation.Domain.Facts.CodeSets;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using System;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenACodeSet.GetsRemoved
{
    public class RemoveCodeSetEscalationSettings : EventHandlerBase, IHandle<CodeSetsRemoved>
    {
        private readonly ICashFlowScenariosRepository _cashFlowScenariosRepository;

        public RemoveCodeSetEscalationSettings(IUnitOfWork unitOfWork, ICashFlowScenariosRepository cashFlowScenariosRepository)
            : base(unitOfWork)
        {
            _cashFlowScenariosRepository = cashFlowScenariosRepository;
        }

        public void Handle(CodeSetsRemoved fact)
        {
            var cashFlowScenarios = _cashFlowScenariosRepository.GetForWrite(fact.ProjectId, UnitOfWork);
            // A hash set gives constant-time id lookups in both filters below, and duplicate ids
            // in the fact collapse into one.
            var removedCodeSetIds = fact.CodeSets.Select(c => c.Id).ToHashSet();

            foreach (var scenario in cashFlowScenarios.Scenarios
                .Where(s => s.ScenarioOptions.EscalationOptions.CodeSetEscalationOptions
                    .Any(cso => removedCodeSetIds.Contains(cso.CodeSetId))))
            {
                var originalEscalationOptions = scenario.ScenarioOptions.EscalationOptions;
                var updatedEscalationOptions = new CashFlowScenarioEscalationOptions(
                    originalEscalationOptions.IsEscalationEnabled,
                    originalEscalationOptions.IsEscalationIncludedInSellValues,
                    originalEscalationOptions.ResourceNodeEscalationOptions
                        .Cast<CashFlowScenarioResourceNodeEscalationOptions>()
                        .ToArray(),
                    originalEscalationOptions.CodeSetEscalationOptions
                        .Where(c => !removedCodeSetIds.Contains(c.CodeSetId))
                        .Cast<CashFlowScenarioCodeSetEscalationOptions>()
                        .ToArray());

                scenario.ScenarioOptions.SetEscalationOptions(updatedEscalationOptions);

                DomainFacts.Raise(new CashFlowScenarioOptionsChanged(fact.ProjectId, scenario));
            }
        }
    }
}
