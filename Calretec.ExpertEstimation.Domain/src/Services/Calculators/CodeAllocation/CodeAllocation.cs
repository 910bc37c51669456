/*
 * Pairs a code with an allocation type (cost, income or both) and a percent, defaulting to cost at
 * 1.0. The private setters keep all three fixed after construction.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocation
{
    using Calretec.ExpertEstimation.Enums;
    using Calretec.ExpertEstimation.Interfaces;
    using Calretec.ExpertEstimation.Interfaces.CodeSets;

    /// <summary>
    ///     Holds a <see cref="ICode" />, its <see cref="CodeAllocationType" />,
    ///     and percentage of <see cref="ValueBase" /> given to that <see cref="ICode" />.
    /// </summary>
    public class CodeAllocation
    {
        public CodeAllocation(ICode code, CodeAllocationType type = CodeAllocationType.Cost, decimal percent = 1.0M)
        {
            Code = code;
            Type = type;
            Percent = percent;
        }

        public ICode Code { get; private set; }
        public CodeAllocationType Type { get; private set; }
        public decimal Percent { get; private set; }

        /// <summary>
        /// CostAndIncome counts on both sides, so IsCost and IsIncome are both true for it, while
        /// Cost or Income alone sets just one.
        /// </summary>
        public bool IsCost => Type == CodeAllocationType.Cost || Type == CodeAllocationType.CostAndIncome;
        public bool IsIncome => Type == CodeAllocationType.Income || Type == CodeAllocationType.CostAndIncome;
    }
}
