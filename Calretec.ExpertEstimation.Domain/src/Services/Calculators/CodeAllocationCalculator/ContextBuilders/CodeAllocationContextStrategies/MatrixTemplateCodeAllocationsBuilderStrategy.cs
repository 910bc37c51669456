/*
 * Builds a lookup from matrix id to matrix template id to allocation, using every code's
 * MatrixTemplateAllocations, and stores it on the builder context. Codes are visited in the set's
 * order. The first code that claims a template in a matrix owns it, and later claims are ignored.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Calculators;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.Allocation;
using Calretec.ExpertEstimation.Interfaces.CodeSets;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.ContextBuilders.CodeAllocationContextStrategies
{
    public class MatrixTemplateCodeAllocationsBuilderStrategy : ICodeAllocationsBuilderStrategy, IAmACodeAllocationCalculatorDependency
    {     
        public void ConstructAllocations(ICodeSet codeSet, ICodeAllocationsContextForBuilder context)
        {
            var allocationsByMatrixId = new Dictionary<Guid, Dictionary<Guid, ICodeAllocation>>();
            
            foreach (var code in codeSet.Items)
            {
                foreach (var matrixAllocation in code.MatrixTemplateAllocations)
                {
                    // The inner dictionary is created the first time a matrix is seen. A matrix
                    // listed with no template ids therefore still ends up with an empty entry.
                    if (!allocationsByMatrixId.ContainsKey(matrixAllocation.MatrixId))
                    {
                        allocationsByMatrixId[matrixAllocation.MatrixId] = new Dictionary<Guid, ICodeAllocation>();
                    }

                    var allocationsByTemplateId = allocationsByMatrixId[matrixAllocation.MatrixId];
                    foreach (var matrixTemplateId in matrixAllocation.MatrixTemplateIds)
                    {
                        // The first code wins: if A and B both list template T in matrix M, the
                        // result is M → {T: A}.
                        if (!allocationsByTemplateId.ContainsKey(matrixTemplateId))
                        {
                            allocationsByTemplateId[matrixTemplateId] = new MatrixTemplateCodeAllocation(code);
                        }
                    }
                }
            }
            
            context.SetMatrixTemplateAllocations(allocationsByMatrixId);
        }
    }
}
