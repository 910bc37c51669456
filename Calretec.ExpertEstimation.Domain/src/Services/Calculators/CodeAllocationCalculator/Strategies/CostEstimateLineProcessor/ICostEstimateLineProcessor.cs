/*
 * Strategy contract for handling one cost estimate line during code allocation. Its test method
 * sees only the line context, while its void processing method also receives the usage and
 * schedule item contexts.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Calculators;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Strategies.CostEstimateLineProcessor
{
    public interface ICostEstimateLineProcessor : IAmACodeAllocationCalculatorDependency
    {
        bool CanExecute(ICodeSetCostEstimateLineCalculatorContext costEstimateLineCalculatorContext);
        void Process(ICodeSetResourceUsageCalculatorContext context, ICodeSetScheduleItemCalculatorContext itemContext, ICodeSetCostEstimateLineCalculatorContext costEstimateLineCalculatorContext);
    }
}
