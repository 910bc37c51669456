/*
 * Allocation for a matrix template code, fixed to CostAndIncome so IsCost and IsIncome are both
 * true, at percent one.
 */
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces.CodeSets;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.Allocation
{
    public class MatrixTemplateCodeAllocation : CodeAllocation
    {
        public MatrixTemplateCodeAllocation(ICode code)
            : base(code, CodeAllocationType.CostAndIncome)
        {
        }
    }
}
