/*
 * Finds where defines belonging to the chosen take-off sets are used in the project's matrix
 * calculation results, and records each use on the check. It first collects the names of every
 * define in those take-off sets. It then narrows down in three steps: matrices with any matching
 * item, then items whose cost estimate has any matching line, then each matching define on those
 * lines. A define matches only when its scope is TakeOffDefine and its name is in the collected
 * list; the take-off set it came from is not compared. The handler only reads the repositories and
 * appends to the check's two collections.
 */
namespace Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfTakeOffSets.AreBeingReferenced
{
    using System.Collections.Generic;
    using System.Linq;
    using Checks.TakeOffSets;
    using Entities.MatricesCalculationResultsAggregate;
    using Enums;
    using FactHandlers;
    using Interfaces;
    using Repositories;

    public class EnsureTheyArentBeingUsedByMatrixItems :
        CheckHandlerBase,
        ICarryOutChecks<TakeOffSetsAreBeingReferencedCheck>
    {
        private readonly IMatricesCalculationResultsRepository _matricesCalculationResultsRepository;
        private readonly ITakeOffSetRepository _takeOffSetRepository;

        public EnsureTheyArentBeingUsedByMatrixItems(ITakeOffSetRepository takeOffSetRepository,
            IMatricesCalculationResultsRepository matricesCalculationResultsRepository)
        {
            _takeOffSetRepository = takeOffSetRepository;
            _matricesCalculationResultsRepository = matricesCalculationResultsRepository;
        }

        public void Check(TakeOffSetsAreBeingReferencedCheck check)
        {
            // Only the project's take-off sets whose Id is in check.TakeOffSetIds are used; this
            // deferred query runs once, in the loop below.
            var takeOffSets = _takeOffSetRepository
                .GetForRead(check.ProjectId)
                .Items
                .Where(t => check.TakeOffSetIds.Contains(t.Id));

            // Names from all selected sets go into one list, so the same name can appear more than
            // once; that does not change the Contains tests.
            var defineNamesToCheck = new List<string>();
            foreach (var takeOffSet in takeOffSets)
            {
                defineNamesToCheck
                    .AddRange(takeOffSet.TakeOffDefineList.Items.Select(d => d.Name));
            }

            // This outer filter uses the same test as the item filter below, so matrices with no
            // matching item are never walked. The query is deferred and runs in the foreach.
            var matrixCalculationResults = _matricesCalculationResultsRepository
                .GetForRead(check.ProjectId)
                .ItemsById.Values
                .Where(r => r.Results.Any(mir => mir.CostEstimateCalculationResult != null &&
                                                 mir.CostEstimateCalculationResult.LineResults.Any(
                                                     lineResult => lineResult.ReferencedDefines.Values.Any(d =>
                                                         d.Scope == DefinedValueType.TakeOffDefine &&
                                                         defineNamesToCheck.Contains(d.Name)))));

            foreach (var matrixCalculationResult in matrixCalculationResults)
            {
                // Items with a null CostEstimateCalculationResult are dropped here, which is what
                // lets the loop below read its LineResults directly.
                var matrixItemCalculationResults = matrixCalculationResult.Results
                    .Where(mir => mir.CostEstimateCalculationResult != null && mir.CostEstimateCalculationResult
                        .LineResults.Any(lineResult => lineResult.ReferencedDefines.Values.Any(d =>
                            d.Scope == DefinedValueType.TakeOffDefine && defineNamesToCheck.Contains(d.Name))));

                foreach (var mir in matrixItemCalculationResults)
                {
                    // Every line of a matching item is visited, but a line with no matching define
                    // yields an empty definesToCheck and adds nothing.
                    foreach (var lineResult in mir.CostEstimateCalculationResult.LineResults)
                    {
                        var definesToCheck = lineResult.ReferencedDefines.Where(x =>
                                x.Value.Scope == DefinedValueType.TakeOffDefine)
                            .Where(source => defineNamesToCheck.Contains(source.Value.Name));
                        foreach (var define in definesToCheck)
                        {
                            check.ReferenceDescriptions.Add(
                                $"{define.Value.Name} - Referenced in Matrix: {matrixCalculationResult.MatrixName} by Matrix Item: {mir.MatrixItemName} on Matrix Cost Estimate Line: {lineResult.LineNumber}");
                            // The name is added once for each reference found, so a name used on
                            // several lines is added several times.
                            check.DefineNamesBeingReferenced.Add(define.Value.Name);
                        }
                    }
                }
            }
        }
    }
}
