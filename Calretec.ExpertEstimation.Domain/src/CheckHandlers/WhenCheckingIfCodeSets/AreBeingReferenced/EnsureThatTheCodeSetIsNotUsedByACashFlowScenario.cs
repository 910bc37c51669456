/*
 * Adds a result message naming each requested code set that a project cash flow scenario points
 * at. Scenarios and code sets are both loaded for the project so the message can show the set's
 * name, looked up by the scenario's code set id.
 */
using System;
using System.Linq;

using Calretec.ExpertEstimation.Domain.Checks.CodeSets;
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfCodeSets.AreBeingReferenced
{
    public class EnsureThatTheCodeSetIsNotUsedByACashFlowScenario : CheckHandlerBase, ICarryOutChecks<AreBeingReferencedCheck>
    {
        private readonly ICashFlowScenariosRepository _cashFlowScenariosRepository;

        private readonly ICodeSetRepository _codeSetRepository;

        public EnsureThatTheCodeSetIsNotUsedByACashFlowScenario(
            ICashFlowScenariosRepository cashFlowScenariosRepository,
            ICodeSetRepository codeSetRepository)
        {
            _cashFlowScenariosRepository = cashFlowScenariosRepository;
            _codeSetRepository = codeSetRepository;
        }

        public void Check(AreBeingReferencedCheck check)
        {
            var cashFlowScenarios = _cashFlowScenariosRepository.GetForRead(check.ProjectId, false);

            var codeSets = _codeSetRepository.GetForRead(check.ProjectId, false);

            foreach (var scenario in cashFlowScenarios.Scenarios)
            {
                // Scenarios without a code set are skipped, so a null id never reaches Contains or
                // Value.
                if (scenario.CodeSetId is not null)
                {
                    if (check.CodeSetIds.Contains(scenario.CodeSetId.Value))
                    {
                        // Single throws if no code set, or more than one, has the scenario's id,
                        // failing the whole check. Two scenarios using the same set add two
                        // identical messages.
                        var codeSet = codeSets.Items.Single(cs => cs.Id == scenario.CodeSetId.Value);
                        check.CheckResults.Add($"Code Set '{codeSet.Name}' is being used by a cash flow scenario.");
                    }
                }
            }
        }
    }
}
