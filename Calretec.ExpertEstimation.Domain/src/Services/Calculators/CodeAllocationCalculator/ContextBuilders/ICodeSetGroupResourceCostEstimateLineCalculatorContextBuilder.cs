/*
 * Builds a line context for a cost estimate under a group resource and returns the same line
 * context type as the plain line builder.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.ContextBuilders
{
    using Context;
    using CodeAllocationCalculator.Calculators;
    using Calretec.ExpertEstimation.Interfaces;

    public interface ICodeSetGroupResourceCostEstimateLineCalculatorContextBuilder : ICodeSetCalculatorContextBuilder, IAmACodeAllocationCalculatorDependency
    {        
        /// <summary>
        /// It needs both the parent group resource context and the group resource cost estimate
        /// context. Because the latter's builder itself takes a group resource context, the group
        /// resource context has to be built first.
        /// </summary>
        ICodeSetCostEstimateLineCalculatorContext Build(ICodeSetResourceUsageCalculatorContext context, ICodeSetScheduleItemCalculatorContext itemContext, ICodeSetGroupResourceCalculatorContext parentGroupResourceContext, ICodeSetGroupResourceCostEstimateCalculatorContext costEstimateContext, ICostEstimateLine costEstimateLine, ICostEstimateLineCalculationResult costEstimateLineCalculationResult);
    }
}
