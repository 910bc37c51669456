/*
 * Reports where a project's independent cost estimates use any of the global defines named on an
 * AreBeingReferencedCheck. Check loads the project's quotation comparison results and walks them
 * level by level: comparison, then quoter, then estimate line. Every hit is written back onto the
 * check object. That object carries the input (ProjectId, DefineNames) and also the output lists
 * shared with the other handlers of the same check.
 */
namespace Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfGlobalDefines.AreBeingReferenced
{
    using System.Linq;
    using Enums;
    using FactHandlers;
    using Interfaces;

    using Checks.GlobalDefines;
    using Repositories;

    /// <summary>
    /// Independent cost estimates may not reference global defines.
    /// </summary>
    public class EnsureTheyArentBeingUsedByIndependentCostEstimates : CheckHandlerBase,
        ICarryOutChecks<AreBeingReferencedCheck>
    {
        private readonly IQuotationComparisonCalculationResultsRepository _resultsRepository;

        public EnsureTheyArentBeingUsedByIndependentCostEstimates(
            IQuotationComparisonCalculationResultsRepository resultsRepository)
        {
            _resultsRepository = resultsRepository;
        }

        public void Check(AreBeingReferencedCheck check)
        {
            var quotationComparisonCalculationResults =
                _resultsRepository.GetForRead(check.ProjectId, false);
            var globalDefines = check.DefineNames;

            foreach (var quotationComparisonCalculationResult in quotationComparisonCalculationResults.Results)
            {
                foreach (var quotationComparisonQuoterCalculationResult in quotationComparisonCalculationResult.Results)
                {
                    foreach (var lineCalculationResult in
                        quotationComparisonQuoterCalculationResult.CostEstimateCalculationResult.LineResults)
                    {
                        // A define counts only if its scope is GlobalDefine and its name is in the
                        // requested list, so a define of another scope that shares a requested
                        // name is skipped.
                        foreach (var referencedDefine in
                            lineCalculationResult.ReferencedDefines
                                .Where(x => x.Value.Scope == DefinedValueType.GlobalDefine)
                                .Where(source => globalDefines.Contains(source.Value.Name)))
                        {
                            check.ReferenceDescriptions.Add(
                                $"Independent Cost Estimate Line: {lineCalculationResult.LineNumber}");
                            check.DefineNamesBeingReferenced.Add(referencedDefine.Value.Name);
                        }
                    }
                }
            }
        }
    }
}
