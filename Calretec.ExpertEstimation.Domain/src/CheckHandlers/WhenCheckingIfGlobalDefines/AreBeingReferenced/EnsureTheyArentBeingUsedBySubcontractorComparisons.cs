/*
 * Reports where requested global defines are used in the project's subcontractor comparison
 * calculation results. It walks each comparison result and each subcontractor within it. Two kinds
 * of lines are checked: the subcontractor's independent cost estimate lines and the cost estimate
 * lines of each of its own results. For every line that references a requested global define, each
 * matching reference appends a description and the define's name. ReferenceDescriptions and
 * DefineNamesBeingReferenced are added to in step, so each description pairs with its name.
 */
using System;
using System.Linq;

using Calretec.ExpertEstimation.Domain.Checks.GlobalDefines;
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfGlobalDefines.AreBeingReferenced
{
    public class EnsureTheyArentBeingUsedBySubcontractorComparisons : CheckHandlerBase, ICarryOutChecks<AreBeingReferencedCheck>
    {
        private readonly ISubcontractorComparisonCalculationResultsRepository _resultsRepository;

        public EnsureTheyArentBeingUsedBySubcontractorComparisons(
            ISubcontractorComparisonCalculationResultsRepository resultsRepository)
        {
            _resultsRepository = resultsRepository;
        }

        public void Check(AreBeingReferencedCheck check)
        {
            var subcontractorComparison = _resultsRepository.GetForRead(check.ProjectId, false);

            foreach (var result in subcontractorComparison.Results)
            {
                foreach (var subcontractor in result.Results)
                {
                    // The first filter keeps only lines with at least one matching global define;
                    // the inner filter below then picks which of that line's references match.
                    var assumptionlessIndependenCostEstimates = subcontractor.IndependentCostEstimateCalculationResult.LineResults.Where(result =>
                        result.ReferencedDefines.Any(define => define.Value.Scope == DefinedValueType.GlobalDefine && check.DefineNames.Contains(define.Value.Name)));

                    foreach (var line in assumptionlessIndependenCostEstimates)
                    {
                        // Scope and name are both required, so a define of another scope with a
                        // requested name is ignored.
                        var definesInSet = line.ReferencedDefines.Where(x => x.Value.Scope == DefinedValueType.GlobalDefine).Where(define =>
                            check.DefineNames.Contains(define.Value.Name));

                        foreach (var definesInSubset in definesInSet)
                        {
                            // The description gives the estimate kind and line number only, so the
                            // same line number under different subcontractors produces identical
                            // text.
                            check.ReferenceDescriptions.Add($"Subcontractor Independent Cost Estimate: {line.LineNumber}");
                            check.DefineNamesBeingReferenced.Add(definesInSubset.Value.Name);
                        }
                    }

                    // Each subcontractor result has its own cost estimate, scanned with the same
                    // two-step filter as the independent estimate.
                    foreach (var subcontractorCostEstimate in subcontractor.Results)
                    {
                        var assumptionlessCostEstimates = subcontractorCostEstimate.CostEstimateCalculationResult.LineResults.Where(result =>
                            result.ReferencedDefines.Any(define => define.Value.Scope == DefinedValueType.GlobalDefine && check.DefineNames.Contains(define.Value.Name)));

                        foreach (var line in assumptionlessCostEstimates)
                        {
                            var definesInSet = line.ReferencedDefines.Where(x => x.Value.Scope == DefinedValueType.GlobalDefine).Where(define =>
                                check.DefineNames.Contains(define.Value.Name));

                            foreach (var definesInSubset in definesInSet)
                            {
                                check.ReferenceDescriptions.Add($"Subcontractor Item Cost Estimate: {line.LineNumber}");
                                check.DefineNamesBeingReferenced.Add(definesInSubset.Value.Name);
                            }
                        }
                    }
                }
            }
        }
    }
}
