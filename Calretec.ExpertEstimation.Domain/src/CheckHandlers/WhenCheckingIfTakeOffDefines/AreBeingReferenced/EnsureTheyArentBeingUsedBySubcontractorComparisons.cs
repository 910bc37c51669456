/*
 * Records where a check's take-off define names are used in a project's subcontractor comparison
 * results. Check loads the stored results for the project and goes through each item calculation
 * and each contractor's results. It looks at two kinds of lines: the contractor's independent cost
 * estimate lines and the cost estimate lines of each item result. Each matching reference adds a
 * description, naming the kind and line number, and the define name to the check. The caller reads
 * the outcome from the check after Check returns.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Checks.TakeOffDefines;
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfTakeOffDefines.AreBeingReferenced
{
    public class EnsureTheyArentBeingUsedBySubcontractorComparisons
        : CheckHandlerBase,
            ICarryOutChecks<TakeOffDefinesAreBeingReferencedCheck>
    {
        /// <summary>
        /// Holds the stored comparison results; it is queried once per Check call.
        /// </summary>
        private readonly ISubcontractorComparisonCalculationResultsRepository _resultsRepository;

        public EnsureTheyArentBeingUsedBySubcontractorComparisons(
            ISubcontractorComparisonCalculationResultsRepository resultsRepository)
        {
            _resultsRepository = resultsRepository;
        }

        public void Check(TakeOffDefinesAreBeingReferencedCheck check)
        {
            var results = _resultsRepository.GetForRead(check.ProjectId, false);
            // For each contractor, hits on independent-estimate lines are added before hits on its
            // item lines, so the order of descriptions follows this nesting.
            foreach (var itemCalc in results.Results)
            {
                foreach (var contractorResult in itemCalc.Results)
                {
                    foreach (var independentCostEstimateResult in contractorResult.IndependentCostEstimateCalculationResult.LineResults)
                    {
                        // Only take-off define references whose name is in the check's list are
                        // recorded.
                        foreach (var referencedDefine in independentCostEstimateResult.ReferencedDefines.Where(x =>
                                     x.Value.Scope == DefinedValueType.TakeOffDefine &&
                                     check.DefineNames.Contains(x.Value.Name)))
                        {
                            // The two lists grow in step, so the description and the name at the
                            // same index describe one reference. A line that references two
                            // checked names adds two descriptions with the same line number.
                            check.ReferenceDescriptions.Add($"Subcontractor Independent Cost Estimate: {independentCostEstimateResult.LineNumber}");
                            check.DefineNamesBeingReferenced.Add(referencedDefine.Value.Name);
                        }
                    }

                    // Item-level cost estimates are walked separately. Their descriptions say
                    // "Item Cost Estimate", so these hits can be told apart from
                    // independent-estimate hits with the same line number.
                    foreach (var itemResult in contractorResult.Results)
                    {
                        foreach (var costEstimateResult in itemResult.CostEstimateCalculationResult.LineResults)
                        {
                            // This uses the same filter as above: take-off scope plus an exact,
                            // case-sensitive name match through Contains.
                            foreach (var referencedDefine in costEstimateResult.ReferencedDefines.Where(x =>
                                         x.Value.Scope == DefinedValueType.TakeOffDefine &&
                                         check.DefineNames.Contains(x.Value.Name)))
                            {
                                check.ReferenceDescriptions.Add($"Subcontractor Item Cost Estimate: {costEstimateResult.LineNumber}");
                                check.DefineNamesBeingReferenced.Add(referencedDefine.Value.Name);
                            }
                        }
                    }
                }
            }
        }
    }
}
