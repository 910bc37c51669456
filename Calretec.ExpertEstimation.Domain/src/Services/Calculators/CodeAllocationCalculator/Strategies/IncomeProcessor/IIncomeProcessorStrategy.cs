/*
 * Income counterpart of the cost processing strategy: one void Process call that receives the
 * usage, schedule item and resource contexts plus a resource income context, so any output is
 * written through those arguments.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Calculators;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Strategies.IncomeProcessor
{
    public interface IIncomeProcessorStrategy : IAmACodeAllocationCalculatorDependency
    {
        void Process(ICodeSetResourceUsageCalculatorContext context, ICodeSetScheduleItemCalculatorContext itemContext, ICodeSetResourceCalculatorContext resourceContext, ICodeSetResourceIncomeCalculatorContext resourceIncomeContext);
    }
}
