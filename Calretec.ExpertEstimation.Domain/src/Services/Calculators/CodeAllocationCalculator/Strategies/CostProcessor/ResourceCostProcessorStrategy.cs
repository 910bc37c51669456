/*
 * Spreads a resource's quantity over the codes of its cost allocations, skipping any allocation
 * whose IsCost is false. Each code's accumulator receives quantity × Percent. Under
 * UseCodeAllocation it also receives line escalation value × Percent.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Calculators;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Strategies.CostProcessor
{
    public class ResourceCostProcessorStrategy : ICostProcessorStrategy, IAmACodeAllocationCalculatorDependency
    {
        public void Process(ICodeSetResourceUsageCalculatorContext context, ICodeSetScheduleItemCalculatorContext itemContext, ICodeSetResourceCalculatorContext resourceContext, ICodeSetResourceCostCalculatorContext resourceCostContext)
        {
            foreach (var allocation in resourceCostContext.CostAllocations.Where(a => a.IsCost))
            {
                // Example: quantity 10 and Percent 0.4 put 4 on that code. Nothing here checks
                // that the percents add up to 1.
                var quantity = resourceContext.ResourceQuantity * allocation.Percent;

                // Each allocated code must already have an accumulator in the code map, because
                // there is no presence check.
                var accumulator = resourceContext.CodeAllocationValuesByCodeId[allocation.Code.Id];
                accumulator.Accumulate(resourceContext.Resource, quantity, resourceContext.UnitsPerUnit);

                if (context.EscalationType == CodeSetEscalationAllocationType.UseCodeAllocation)
                {
                    var lineEscalation = resourceContext.LineEscalationValue * allocation.Percent;
                    accumulator.AppendEscalationValue(lineEscalation, resourceContext.Resource.ResourceType);
                }
            }
        }
    }
}
