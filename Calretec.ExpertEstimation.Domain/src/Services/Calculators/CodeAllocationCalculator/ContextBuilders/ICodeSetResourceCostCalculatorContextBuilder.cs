/*
 * Declares the builder for a resource cost context, derived from a schedule item context alone.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.ContextBuilders
{
    public interface ICodeSetResourceCostCalculatorContextBuilder :
        ICodeSetCalculatorContextBuilder
    {
        /// <summary>
        /// Needs the schedule item context, so that context has to be built before this one.
        /// </summary>
        ICodeSetResourceCostCalculatorContext Build(
            ICodeSetScheduleItemCalculatorContext itemContext);
    }
}
