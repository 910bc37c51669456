/*
 * Repoints cash-flow scenario escalation settings away from removed codes. Scenarios are loaded
 * for write. A scenario is selected when it has an escalation entry for the fact's code set whose
 * allocated code was removed. That entry is rebuilt with the code set's misallocation code,
 * keeping its allocation type. New escalation options are then built, and a
 * CashFlowScenarioOptionsChanged fact is raised for each scenario that changed. For example, if
 * codes A and B are removed and a scenario allocates code set X to A, its X entry now points to
 * X's misallocation code.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.CashFlowScenarioAggregate;
using Calretec.ExpertEstimation.Domain.Facts.Codes;
using Calretec.ExpertEstimation.Domain.Facts.CashFlowScenarios;
using Calretec.ExpertEstimation.Domain.Helpers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Interfaces.CodeSets;
using CashFlowScenarioCodeSetEscalationOptions = Calretec.ExpertEstimation.Domain.Entities.CashFlowScenarioAggregate.CashFlowScenarioCodeSetEscalationOptions;
using CashFlowScenarioEscalationOptions = Calretec.ExpertEstimation.Domain.Entities.CashFlowScenarioAggregate.CashFlowScenarioEscalationOptions;
using CashFlowScenarioResourceNodeEscalationOptions = Calretec.ExpertEstimation.Domain.Entities.CashFlowScenarioAggregate.CashFlowScenarioResourceNodeEscalationOptions;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenACode.GetsRemoved
{
    public class UpdateAssociatedEscalationOptions : EventHandlerBase, IHandle<CodesRemoved>
    {
        private readonly ICashFlowScenariosRepository _cashFlowScenariosRepository;

        public UpdateAssociatedEscalationOptions(ICashFlowScenariosRepository cashFlowScenariosRepository,
                                                 IUnitOfWork unitOfWork) : base(unitOfWork)
        {
            _cashFlowScenariosRepository = cashFlowScenariosRepository;
        }

        public void Handle(CodesRemoved fact)
        {
            var scenario = _cashFlowScenariosRepository.GetForWrite(fact.ProjectId, UnitOfWork);

            // A hash set of the removed ids keeps each Contains lookup in the predicate cheap.
            var removedCodeIds = fact.RemovedCodes.Select(c => c.Id).ToHashSet();

            // Entries for this code set that have no allocated code, or whose allocated code
            // survived, do not select the scenario. The query is lazy and runs when the loop below
            // enumerates it.
            var scenariosToUpdate = scenario.Scenarios.Where(
                s => s.ScenarioOptions.EscalationOptions
                      .CodeSetEscalationOptions.Any(
                          c => c.CodeSetId == fact.CodeSet.Id && c.AllocatedCodeId.HasValue &&
                                removedCodeIds.Contains(c.AllocatedCodeId.Value)));

            // The misallocation code is looked up once and reused for every selected scenario.
            var misAllocationCode = fact.CodeSet.Items.FirstOrDefault(i => i.IsMisallocationCode);

            foreach (var cashFlowScenario in scenariosToUpdate)
            {
                var options = cashFlowScenario.ScenarioOptions.EscalationOptions;

                // Only the first entry for this code set supplies the allocation type for the
                // rebuilt entry.
                var existingCodeSetOptions = options.CodeSetEscalationOptions.FirstOrDefault(c => c.CodeSetId == fact.CodeSet.Id);

                if (existingCodeSetOptions is not null)
                {
                    // Every entry for this code set is dropped, and one rebuilt entry is appended
                    // at the end. Entries for other code sets are copied unchanged.
                    var newCodeSubLineItemEscalationInformation = options.CodeSetEscalationOptions
                                                                         .Where(c => c.CodeSetId != fact.CodeSet.Id)
                                                                         .ToList();

                    newCodeSubLineItemEscalationInformation.Add(new CashFlowScenarioCodeSetEscalationOptions(existingCodeSetOptions.CodeSetId,
                                                                                                             existingCodeSetOptions.EscalationAllocationType,
                                                                                                             misAllocationCode.Id));

                    // The enabled and sell-value flags and the resource-node options are copied
                    // from the old options. Only the code set list differs.
                    var newOptions = new CashFlowScenarioEscalationOptions(options.IsEscalationEnabled, 
                                                                           options.IsEscalationIncludedInSellValues,
                                                                           options.ResourceNodeEscalationOptions.Cast<CashFlowScenarioResourceNodeEscalationOptions>().ToArray(),
                                                                           newCodeSubLineItemEscalationInformation.Cast<CashFlowScenarioCodeSetEscalationOptions>().ToArray());

                    cashFlowScenario.ScenarioOptions.SetEscalationOptions(newOptions);

                    // One fact is raised per updated scenario, after its options are set.
                    DomainFacts.Raise(new CashFlowScenarioOptionsChanged(fact.ProjectId, cashFlowScenario));
                }
            }
        }
    }
}
