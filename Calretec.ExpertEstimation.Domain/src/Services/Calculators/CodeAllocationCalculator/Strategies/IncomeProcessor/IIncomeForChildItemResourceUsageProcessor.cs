/*
 * Contract that receives an income amount already worked out (incomeAllocated) together with a
 * value accumulator. Process returns nothing, so the accumulator and the contexts passed in are
 * where any results can be recorded.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Calculators;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.Accumulators;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Strategies.IncomeProcessor
{
    public interface IIncomeForChildItemResourceUsageProcessor : IAmACodeAllocationCalculatorDependency
    {
        void Process(ICodeSetResourceUsageCalculatorContext context, ICodeSetScheduleItemCalculatorContext itemContext,  decimal incomeAllocated, ICodeAllocationValueAccumulator usage);
    }
}
