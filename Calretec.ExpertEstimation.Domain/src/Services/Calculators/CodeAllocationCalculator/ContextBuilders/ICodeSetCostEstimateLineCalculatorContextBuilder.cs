/*
 * Builds the context for one cost estimate line from the run context, the schedule item context,
 * the enclosing cost estimate context, the line and its result.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.ContextBuilders
{
    using Context;
    using CodeAllocationCalculator.Calculators;
    using Calretec.ExpertEstimation.Interfaces;

    public interface ICodeSetCostEstimateLineCalculatorContextBuilder : ICodeSetCalculatorContextBuilder, IAmACodeAllocationCalculatorDependency
    {        
        /// <summary>
        /// The returned context is IDisposable, so the caller of Build receives an object it is
        /// expected to dispose.
        /// </summary>
        ICodeSetCostEstimateLineCalculatorContext Build(ICodeSetResourceUsageCalculatorContext context, ICodeSetScheduleItemCalculatorContext itemContext, ICodeSetCostEstimateCalculatorContext costEstimateContext, ICostEstimateLine costEstimateLine, ICostEstimateLineCalculationResult costEstimateLineCalculationResult);
    }
}
