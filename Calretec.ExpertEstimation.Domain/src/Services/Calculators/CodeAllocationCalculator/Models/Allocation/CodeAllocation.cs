/*
 * Immutable pairing of a code with an allocation type and a percent, defaulting to Cost at a
 * percent of one; the flags below let callers test the cost and income sides separately.
 */
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces.CodeSets;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.Allocation
{
    public class CodeAllocation : ICodeAllocation
    {
        public CodeAllocation(ICode code, CodeAllocationType type = CodeAllocationType.Cost, decimal percent = decimal.One)
        {
            Code = code;
            Type = type;
            Percent = percent;
        }

        public ICode Code { get; }

        public CodeAllocationType Type { get; }

        public decimal Percent { get; }

        /// <summary>
        /// A CostAndIncome allocation is true here and in IsIncome, so it counts on both sides.
        /// </summary>
        public bool IsCost => Type is CodeAllocationType.CostAndIncome or CodeAllocationType.Cost;

        public bool IsIncome => Type is CodeAllocationType.CostAndIncome or CodeAllocationType.Income;
    }
}
