/*
 * Builds the context for one cost estimate from the run context, the enclosing schedule item
 * context, the cost estimate and its calculation result.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.ContextBuilders
{
    using Context;
    using CodeAllocationCalculator.Calculators;
    using Calretec.ExpertEstimation.Interfaces;

    public interface ICodeSetCostEstimateCalculatorContextBuilder : ICodeSetCalculatorContextBuilder, IAmACodeAllocationCalculatorDependency
    {        
        /// <summary>
        /// The returned context is the type that
        /// ICodeSetCostEstimateLineCalculatorContextBuilder.Build accepts, so it must exist before
        /// any line context is built.
        /// </summary>
        ICodeSetCostEstimateCalculatorContext Build(ICodeSetResourceUsageCalculatorContext context, ICodeSetScheduleItemCalculatorContext itemContext, ICostEstimate costEstimate, ICostEstimateCalculationResult costEstimateCalculationResult);
    }
}
