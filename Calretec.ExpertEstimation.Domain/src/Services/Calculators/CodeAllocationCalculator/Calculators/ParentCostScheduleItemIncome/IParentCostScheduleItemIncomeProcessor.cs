/*
 * Declares a void processor that takes the usage context and one schedule item context and handles
 * the parent cost schedule item's income.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Calculators.ParentCostScheduleItemIncome
{
    public interface IParentCostScheduleItemIncomeProcessor : IAmACodeAllocationCalculatorDependency
    {
        void ProcessParentCostScheduleItemIncome(ICodeSetResourceUsageCalculatorContext context, ICodeSetScheduleItemCalculatorContext itemContext);
    }
}
