/*
 * Finds the check's take-off define names in the cost estimate lines of matrix item calculation
 * results for the check's project. Matrices are narrowed first, then the items inside them, then
 * the references on each line. Each match appends a description naming the matrix, item and line,
 * and adds the define name to the check's collections.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Checks.TakeOffDefines;
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfTakeOffDefines.AreBeingReferenced
{
    public class EnsureTheyArentBeingUsedByMatrixItems : CheckHandlerBase, ICarryOutChecks<TakeOffDefinesAreBeingReferencedCheck>
    {
        private readonly IMatricesCalculationResultsRepository _matricesCalculationResultsRepository;

        public EnsureTheyArentBeingUsedByMatrixItems(IMatricesCalculationResultsRepository matricesCalculationResultsRepository)
        {
            _matricesCalculationResultsRepository = matricesCalculationResultsRepository;
        }

        public void Check(TakeOffDefinesAreBeingReferencedCheck check)
        {
            var matricesCalculationResults = _matricesCalculationResultsRepository.GetForRead(check.ProjectId, false);
            var defineNamesToCheck = check.DefineNames;

            var results = matricesCalculationResults.ItemsById.Values;
            
            // The null-conditional with == true treats an item whose CostEstimateCalculationResult
            // is null as no match. So a matrix is visited only when at least one of its items has
            // a line referencing a checked take-off define.
            foreach (var matrixCalculationResult in results.Where(r => r.Results.Any(mir => mir.CostEstimateCalculationResult?.LineResults.Any(l => l.ReferencedDefines.Values.Any(d => d.Scope == DefinedValueType.TakeOffDefine && defineNamesToCheck.Contains(d.Name))) == true)))
            {
                // The same test is repeated for each item with an explicit null check. This keeps
                // items without a cost estimate out, so their lines are never read below.
                foreach (var matrixItemCalculationResult in matrixCalculationResult.Results.Where(mir => mir.CostEstimateCalculationResult is not null && mir.CostEstimateCalculationResult.LineResults.Any(l => l.ReferencedDefines.Values.Any(d => d.Scope == DefinedValueType.TakeOffDefine && defineNamesToCheck.Contains(d.Name)))))
                {
                    // Every line of a matching item is walked. Lines without a matching reference
                    // yield nothing from the filter below.
                    foreach (var line in matrixItemCalculationResult.CostEstimateCalculationResult.LineResults)
                    {
                        foreach (var reference in line.ReferencedDefines.Where(x => x.Value.Scope == DefinedValueType.TakeOffDefine)
                            .Where(source => defineNamesToCheck.Contains(source.Value.Name)))
                        {
                            check.ReferenceDescriptions.Add($"{reference.Value.Name} - Referenced in Matrix: {matrixCalculationResult.MatrixName} by Matrix Item: {matrixItemCalculationResult.MatrixItemName} on Matrix Cost Estimate Line: {line.LineNumber}");
                            check.DefineNamesBeingReferenced.Add(reference.Value.Name);
                        }
                    }
                }
            }
        }
    }
}
