/*
 * Builds a three-level lookup, matrix id → matrix template id → estimate line id → allocation,
 * from every code's MatrixTemplateCostEstimateLines and stores it on the builder context. Each
 * entry names one matrix, one template and one estimate line. Each level's dictionary is created
 * the first time its key appears. Codes are visited in the set's order, and the first code to
 * claim a given line keeps it.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Calculators;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.Allocation;
using Calretec.ExpertEstimation.Interfaces.CodeSets;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.ContextBuilders.CodeAllocationContextStrategies
{
    public class MatrixTemplateCostEstimateLineAllocationsStrategy : ICodeAllocationsBuilderStrategy, IAmACodeAllocationCalculatorDependency
    {
        public void ConstructAllocations(ICodeSet codeSet, ICodeAllocationsContextForBuilder context)
        {
            var allocationsByMatrixId =
                new Dictionary<Guid, Dictionary<Guid, Dictionary<Guid, ICodeAllocation>>>();

            foreach (var code in codeSet.Items)
            {
                foreach (var matrixAllocation in code.MatrixTemplateCostEstimateLines)
                {
                    if (!allocationsByMatrixId.ContainsKey(matrixAllocation.MatrixId))
                    {
                        allocationsByMatrixId[matrixAllocation.MatrixId] =
                            new Dictionary<Guid, Dictionary<Guid, ICodeAllocation>>();
                    }

                    if (!allocationsByMatrixId[matrixAllocation.MatrixId]
                        .ContainsKey(matrixAllocation.MatrixTemplateId))
                    {
                        allocationsByMatrixId[matrixAllocation.MatrixId][matrixAllocation.MatrixTemplateId] =
                            new Dictionary<Guid, ICodeAllocation>();
                    }

                    // A repeated matrix, template and line triple leaves the earlier code in
                    // place: A then B on (M, T, L) gives M → T → L → A.
                    if (!allocationsByMatrixId[matrixAllocation.MatrixId][matrixAllocation.MatrixTemplateId]
                        .ContainsKey(matrixAllocation.EstimateLineId))
                    {
                        allocationsByMatrixId[matrixAllocation.MatrixId][matrixAllocation.MatrixTemplateId]
                                [matrixAllocation.EstimateLineId] =
                            new MatrixTemplateCostEstimateLineAllocation(code);
                    }
                }
            }
            
            // The context receives the whole structure only after every code has been visited. A
            // set with no such entries passes an empty dictionary.
            context.SetMatrixTemplateCostEstimateLineAllocations(allocationsByMatrixId);
        }
    }
}
