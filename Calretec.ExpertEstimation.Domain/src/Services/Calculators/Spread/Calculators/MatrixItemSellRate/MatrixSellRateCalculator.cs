/*
 * Computes sell rates for matrix items from the direct cost schedule items assigned to them and
 * records a spread result for each matrix. It first groups the eligible schedule items by the
 * matrix item they reference. For each matrix that has calculation results, it builds a context
 * for every matrix item and runs the assigned calculator on the items that have schedule items.
 * The remaining items then go to the unassigned calculator along with the assigned contexts, whose
 * rates are already set by that point. Results are stored per matrix id in ProjectSpreadResult.
 */
using Calretec.ExpertEstimation.Domain.Entities.SpreadResultsAggregate;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.RoundingCalculator;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.Nominations;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.MatrixItemSellRate
{
    public class MatrixSellRateCalculator : IMatrixSellRateCalculator
    {
        private readonly IAssignedMatrixItemSellRateCalculator _assignedMatrixItemSellRateCalculator;
        private readonly IUnassignedMatrixItemSellRateCalculator _unassignedMatrixItemSellRateCalculator;

        public MatrixSellRateCalculator(IAssignedMatrixItemSellRateCalculator assignedMatrixItemSellRateCalculator,
                                        IUnassignedMatrixItemSellRateCalculator unassignedMatrixItemSellRateCalculator)
        {
            _assignedMatrixItemSellRateCalculator = assignedMatrixItemSellRateCalculator;
            _unassignedMatrixItemSellRateCalculator = unassignedMatrixItemSellRateCalculator;
        }

        public void Calculate(ISpreadCalculatorContext context)
        {
            // All is true on an empty collection, so a context with no schedule items also exits
            // here.
            if (context.DirectCostScheduleItemsById.Values.All(i => i.MatrixItemIdentifier == null))
            {
                return;
            }

            // Keeps only visible, included items that reference a matrix item and already have a
            // spread result; the last condition lets the assigned calculator index results by id
            // without a missing key. The grouped items are then turned into arrays keyed by matrix
            // item.
            var costScheduleItemsWithResultsLookup = context.DirectCostScheduleItemsById
                                                                .Where(i => i.Value.MatrixItemIdentifier != null
                                                                            && context.ProjectSpreadResult.DirectCostScheduleItemSpreadResultsById.ContainsKey(i.Key)
                                                                            && i.Value.IsHidden == false
                                                                            && i.Value.IsIncluded)
                                                                .Select(i => i.Value)
                                                                .ToLookup(k => k.MatrixItemIdentifier)
                                                                .ToDictionaryWithCapacity(i => i.Key, i => i.ToArray());

            // Every referencing item was filtered out, so no matrix item has anything assigned.
            if (costScheduleItemsWithResultsLookup.Count == 0)
            {
                return;
            }

            var matrices = context.Matrices;

            for (var i = 0; i < matrices.Length; i++)
            {
                // Cancellation is checked between matrices, so results already written for earlier
                // matrices stay in ProjectSpreadResult.
                if (context.CancellationToken.IsCancellationRequested)
                {
                    return;
                }

                var matrix = matrices[i];
                // A matrix with no calculation results is skipped and gets no spread result entry.
                if (context.MatrixItemResultsByMatrixName.TryGetValue(matrix.Name, out var matrixCalculationResults))
                {
                    var matrixItemResultsByName = matrixCalculationResults.Results.ToDictionaryWithCapacity(result => result.MatrixItemName);
                    var costEstimateTemplateItemsById = matrix.MatrixCostEstimateTemplateList.Items.ToDictionaryWithCapacity(item => item.Id);

                    var matrixItemSellRateCalculatorItemContextsWithMatricesItems = matrix.MatrixItemList.Items.Select(s =>
                    {
                        // An item name missing from the results gives a null result, which the
                        // context treats as having no calculated rate.
                        var matrixItemResult = matrixItemResultsByName.GetValueOrDefault(s.MatrixItemName);
                        var matrixCostEstimateTemplate = costEstimateTemplateItemsById.GetValueOrDefault(s.MatrixCostEstimateTemplateId);
                        return new MatrixItemSellRateCalculatorItemContext(matrix, s, costScheduleItemsWithResultsLookup, matrixItemResult, matrixCostEstimateTemplate);
                    }).ToArray();

                    // A matrix with no items writes no spread result.
                    if (matrixItemSellRateCalculatorItemContextsWithMatricesItems.Any())
                    {
                        var matrixItemSellRateCalculatorContextsWithAssignedItems = matrixItemSellRateCalculatorItemContextsWithMatricesItems.Where(s => s.AssignedItems.Any()).ToArray();
                        var matrixItemSellRateCalculatorContextsWithoutAssignedItems = matrixItemSellRateCalculatorItemContextsWithMatricesItems.Where(s => !s.AssignedItems.Any()).ToArray();

                        matrixItemSellRateCalculatorContextsWithAssignedItems.ForEach(a =>
                        {
                            _assignedMatrixItemSellRateCalculator.Calculate(a, context);
                        });

                        if (matrixItemSellRateCalculatorContextsWithoutAssignedItems.Any())
                        {
                            // The unassigned calculator gets the assigned contexts as well as its
                            // own.
                            _unassignedMatrixItemSellRateCalculator.Calculate(matrixItemSellRateCalculatorContextsWithoutAssignedItems, matrixItemSellRateCalculatorContextsWithAssignedItems, context);
                        }

                        // The indexer overwrites any earlier entry for this matrix id. The result
                        // holds every item of the matrix, assigned or not, in the matrix's item
                        // order.
                        context.ProjectSpreadResult.MatrixSpreadResultsByMatrixId[matrix.Id] = new MatrixSpreadResults(matrix.Id, matrix.Name, matrixItemSellRateCalculatorItemContextsWithMatricesItems.Select(s => s.MatrixItemSpreadResult));

                    }
                }
            }
        }
    }
}
