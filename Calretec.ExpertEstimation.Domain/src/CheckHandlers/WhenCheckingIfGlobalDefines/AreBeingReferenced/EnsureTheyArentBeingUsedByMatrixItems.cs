/*
 * Reports where matrix item cost estimates use any of the global defines named on an
 * AreBeingReferencedCheck. Check loads the project's matrices calculation results and narrows them
 * in two passes. The first pass keeps matrices that reference a requested global, and the second
 * keeps the item results within them that do. Each matching define is then recorded with its line
 * number on the check, which collects hits from every handler of this check.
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
    /// Matrix item cost estimates may not reference global defines.
    /// </summary>
    public class EnsureTheyArentBeingUsedByMatrixItems : CheckHandlerBase,
        ICarryOutChecks<AreBeingReferencedCheck>
    {
        private readonly IMatricesCalculationResultsRepository _matricesCalculationResultsRepository;

        public EnsureTheyArentBeingUsedByMatrixItems(
            IMatricesCalculationResultsRepository matricesCalculationResultsRepository)
        {
            _matricesCalculationResultsRepository = matricesCalculationResultsRepository;
        }

        public void Check(AreBeingReferencedCheck check)
        {
            var matricesCalculationResults =
                _matricesCalculationResultsRepository.GetForRead(check.ProjectId, false);
            var globalDefines = check.DefineNames;

            // The first pass keeps a matrix only if at least one of its item results has a
            // non-null estimate with a line that references a requested global define. Matrices
            // without any such estimate are dropped here.
            var results = matricesCalculationResults.ItemsById.Values
                .Where(r => r.Results
                    .Any(mir => mir.CostEstimateCalculationResult is not null &&
                        mir.CostEstimateCalculationResult.LineResults.Any(lineResult =>
                            lineResult.ReferencedDefines.Values.Any(define =>
                                define.Scope == DefinedValueType.GlobalDefine &&
                                globalDefines.Contains(define.Name)))));

            foreach (var matrixCalculationResult in results)
            {                
                // The same predicate is applied to each item result, so only item results with a
                // non-null estimate reach the loop below. That loop reads
                // CostEstimateCalculationResult.LineResults directly.
                var filteredResults = matrixCalculationResult.Results
                    .Where(mir => mir.CostEstimateCalculationResult is not null &&
                        mir.CostEstimateCalculationResult.LineResults.Any(lineResult =>
                            lineResult.ReferencedDefines.Values.Any(define =>
                                define.Scope == DefinedValueType.GlobalDefine &&
                                globalDefines.Contains(define.Name))));

                foreach (var matrixItemResult in filteredResults)
                {
                    foreach (var lineCalculationResult in
                        matrixItemResult.CostEstimateCalculationResult.LineResults)
                    {
                        // Lines in a kept item result may still have no matches, and for those
                        // nothing is recorded. Each match adds a description such as "Matrix Cost
                        // Estimate Line: 3", which names neither the matrix nor the item.
                        foreach (var referencedDefine in
                            lineCalculationResult.ReferencedDefines
                                .Where(x => x.Value.Scope == DefinedValueType.GlobalDefine)
                                .Where(source => globalDefines.Contains(source.Value.Name)))
                        {    
                            check.ReferenceDescriptions.Add(
                                $"Matrix Cost Estimate Line: {lineCalculationResult.LineNumber}");
                            check.DefineNamesBeingReferenced.Add(referencedDefine.Value.Name);
                        }
                    }
                }
            }            
        }
    }
}
