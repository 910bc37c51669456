/*
 * Builds the cost estimate context under a group resource from the run context, the schedule item
 * context and that group resource's context; its result is what the group resource line builder
 * accepts.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.ContextBuilders
{
    using Context;
    using CodeAllocationCalculator.Calculators;

    public interface ICodeSetGroupResourceCostEstimateCalculatorContextBuilder : ICodeSetCalculatorContextBuilder, IAmACodeAllocationCalculatorDependency
    {        
        ICodeSetGroupResourceCostEstimateCalculatorContext Build(ICodeSetResourceUsageCalculatorContext context, ICodeSetScheduleItemCalculatorContext itemContext, ICodeSetGroupResourceCalculatorContext groupResourceContext);
    }
}
