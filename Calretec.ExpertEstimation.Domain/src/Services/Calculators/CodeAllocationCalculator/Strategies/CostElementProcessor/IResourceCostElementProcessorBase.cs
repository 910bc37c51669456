/*
 * Declares a resource-level cost element processor with a guard and an action.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Strategies.CostElementProcessor
{
    public interface IResourceCostElementProcessorBase : ICostElementProcessor
    {
        /// <summary>
        /// Reads only the resource context, so a caller can test it before calling Process.
        /// </summary>
        bool ShouldProcess(ICodeSetResourceCalculatorContext resourceContext);

        void Process(
            ICodeSetResourceUsageCalculatorContext context,
            ICodeSetScheduleItemCalculatorContext itemContext,
            ICodeSetResourceCalculatorContext resourceContext);
    }
}
