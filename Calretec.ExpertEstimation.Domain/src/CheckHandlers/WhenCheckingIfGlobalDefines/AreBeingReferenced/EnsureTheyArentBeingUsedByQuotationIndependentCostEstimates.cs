/*
 * Reports global defines from an AreBeingReferencedCheck that are still used by the independent
 * cost estimates held in a project's quotation comparison results. Check loads those results and
 * passes them to one scan. The scan walks each result's quoter results and their estimate lines,
 * adding a description and a define name to the check for every matching reference.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Checks.GlobalDefines;
using Calretec.ExpertEstimation.Domain.Entities.QuotationComparisonCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfGlobalDefines.AreBeingReferenced
{
    public class EnsureTheyArentBeingUsedByQuotationIndependentCostEstimates
        : CheckHandlerBase
            , Interfaces.ICarryOutChecks<AreBeingReferencedCheck>
    {
        private readonly IQuotationComparisonCalculationResultsRepository
            _quotationComparisonCalculationResultsRepository;

        public EnsureTheyArentBeingUsedByQuotationIndependentCostEstimates(
            IQuotationComparisonCalculationResultsRepository
                quotationComparisonCalculationResultsRepository
        )
        {
            _quotationComparisonCalculationResultsRepository = quotationComparisonCalculationResultsRepository;
        }

        public void Check(AreBeingReferencedCheck check)
        {
            var results = _quotationComparisonCalculationResultsRepository.GetForRead(check.ProjectId);
            var defineNamesToCheck = check.DefineNames;
            CheckCostEstimates(check, results, defineNamesToCheck);
        }

        private static void CheckCostEstimates(
            AreBeingReferencedCheck check,
            QuotationComparisonCalculationResults results,
            string[] defineNamesToCheck
        )
        {
            // Descriptions carry only the estimate line number, not which quoter result it came
            // from, so two quoter results that use a checked define on the same line number add
            // identical descriptions.
            foreach (var nextResult in results.Results
                         .WithoutNullElements(r => r.Results))
            {
                foreach (var nextQuoterResult in nextResult.Results)
                {
                    foreach (var nextLine in nextQuoterResult.CostEstimateCalculationResult.LineResults)
                    {
                        // Only defines of GlobalDefine scope whose name is in the checked list
                        // count; the name match is an exact string comparison against the array.
                        var referencedDefines = nextLine.ReferencedDefines
                            .Where(x => x.Value.Scope == DefinedValueType.GlobalDefine)
                            .Where(source => defineNamesToCheck.Contains(source.Value.Name));

                        foreach (var nextDefine in referencedDefines)
                        {
                            // The description and the name are added together, keeping the two
                            // lists aligned by index.
                            check.ReferenceDescriptions.Add($"Independent Cost Estimate Line: {nextLine.LineNumber}");
                            check.DefineNamesBeingReferenced.Add(nextDefine.Value.Name);
                        }
                    }
                }
            }
        }
    }
}
