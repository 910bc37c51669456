/*
 * Describes one code allocation: the code, its allocation type, a percentage, and flags saying
 * whether it counts toward cost and toward income.
 */
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces.CodeSets;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.Allocation
{
    public interface ICodeAllocation
    {
        ICode Code { get; }
        CodeAllocationType Type { get; }
        decimal Percent { get; }
        /// <summary>
        /// IsCost and IsIncome are separate flags, so an allocation may set either, both or
        /// neither.
        /// </summary>
        bool IsCost { get; }
        bool IsIncome { get; }
    }
}
