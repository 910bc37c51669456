/*
 * Declares the builder for a resource income context, combining a schedule item context with a
 * per-resource context.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.ContextBuilders
{
    public interface ICodeSetResourceIncomeCalculatorContextBuilder :
        ICodeSetCalculatorContextBuilder
    {
        /// <summary>
        /// Both contexts must already exist, so an income context is built after the resource
        /// context for the same item.
        /// </summary>
        ICodeSetResourceIncomeCalculatorContext Build(
            ICodeSetScheduleItemCalculatorContext itemContext,
            ICodeSetResourceCalculatorContext resourceContext);
    }
}
