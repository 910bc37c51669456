/*
 * Contract for a cost processing strategy used in code allocation. Its single void Process call
 * takes four contexts, from resource usage down to a resource's cost, so any output goes into
 * those objects.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Calculators;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Strategies.CostProcessor
{
    public interface ICostProcessorStrategy : IAmACodeAllocationCalculatorDependency
    {
        void Process(ICodeSetResourceUsageCalculatorContext context, ICodeSetScheduleItemCalculatorContext itemContext, ICodeSetResourceCalculatorContext resourceContext, ICodeSetResourceCostCalculatorContext resourceCostContext);
    }
}
