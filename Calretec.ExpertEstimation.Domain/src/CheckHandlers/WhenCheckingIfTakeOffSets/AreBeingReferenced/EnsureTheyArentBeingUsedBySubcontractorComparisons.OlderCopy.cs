/*
 * Finds where take-off defines of the take-off sets named in a TakeOffSetsAreBeingReferencedCheck
 * are referenced by subcontractor comparison results. For each match it adds a description and the
 * define name to the check. Check gathers the selected sets' define names, then walks every
 * comparison and each of its budgets. Within a budget it scans the independent cost estimate lines
 * and every supplier's cost estimate lines, matching only defines whose scope is TakeOffDefine.
 */
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Calculations.Results;
using Calretec.ExpertEstimation.Domain.Checks.TakeOffSets;
using Calretec.ExpertEstimation.Domain.Constants;
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Dtos;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfTakeOffSets.AreBeingreferenced
{
    public class EnsureTheyArentBeingUsedBySubcontractorComparisons : CheckHandlerBase, ICarryOutChecks<TakeOffSetsAreBeingReferencedCheck>
    {
        readonly ISubcontractorComparisonCalculationResultsRepository _resultsRepository;
        readonly ITakeOffSetRepository _takeOffSetRepository;

        public EnsureTheyArentBeingUsedBySubcontractorComparisons(ISubcontractorComparisonCalculationResultsRepository resultsRepository, ITakeOffSetRepository takeOffSetRepository)
        {
            _resultsRepository = resultsRepository;
            _takeOffSetRepository = takeOffSetRepository;
        }

        public void Check(TakeOffSetsAreBeingReferencedCheck check)
        {
            // Both repositories are read for the check's project. Take-off sets whose Id is not in
            // check.TakeOffSetIds are dropped, so an empty id list leaves defineNamesToCheck empty
            // and nothing is recorded.
            var results = _resultsRepository.GetForRead(check.ProjectId, false);
            var takeOffSets = _takeOffSetRepository.GetForRead(check.ProjectId, false);
            var relevantTakeOffSets = takeOffSets.Items.Where(t => check.TakeOffSetIds.Contains(t.Id));

            var defineNamesToCheck = new List<string>();

            foreach (var takeOffSet in relevantTakeOffSets)
            {
                defineNamesToCheck.AddRange(takeOffSet.TakeOffDefineList.Items.Select(d => d.Name));
            }

            foreach (var comparison in results.Results)
            {
                foreach (var budget in comparison.Results)
                {
                    foreach (var line in budget.IndependentCostEstimateCalculationResult.LineResults)
                    {
                        foreach (var define in line.ReferencedDefines.Where(x => x.Value.Scope == DefinedValueType.TakeOffDefine && defineNamesToCheck.Contains(x.Value.Name)))
                        {
                            // The description carries only the estimate line number, not the
                            // define name. A line referencing two matching defines adds two
                            // identical descriptions, such as "Subcontractor Independent Cost
                            // Estimate: 4", alongside two different names.
                            check.ReferenceDescriptions.Add(string.Format("Subcontractor Independent Cost Estimate: {0}", line.LineNumber));
                            check.DefineNamesBeingReferenced.Add(define.Value.Name);
                        }
                    }

                    // Each supplier result under the budget is scanned the same way, with the
                    // "Subcontractor Item Cost Estimate" prefix.
                    foreach (var supplier in budget.Results)
                    {
                        foreach (var line in supplier.CostEstimateCalculationResult.LineResults)
                        {
                            foreach (var define in line.ReferencedDefines.Where(x => x.Value.Scope == DefinedValueType.TakeOffDefine && defineNamesToCheck.Contains(x.Value.Name)))
                            {
                                check.ReferenceDescriptions.Add(string.Format("Subcontractor Item Cost Estimate: {0}", line.LineNumber));
                                check.DefineNamesBeingReferenced.Add(define.Value.Name);
                            }
                        }
                    }
                }
            }
        }
    }
}
