/*
 * Applies income for each allocation flagged as income on a resource. It charges that share of the
 * resource quantity to the allocation's code at the resource rate and then spreads the applied
 * income to the parent's child items.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Calculators;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.Accumulators;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Strategies.IncomeProcessor
{
    public class ResourceIncomeProcessorStrategy : IIncomeProcessorStrategy, IAmACodeAllocationCalculatorDependency
    {
        private readonly IIncomeForChildItemResourceUsageProcessor _incomeForChildItemResourceUsageProcessor;

        public ResourceIncomeProcessorStrategy(
            IIncomeForChildItemResourceUsageProcessor incomeForChildItemResourceUsageProcessor)
        {
            _incomeForChildItemResourceUsageProcessor = incomeForChildItemResourceUsageProcessor;
        }

        public void Process(ICodeSetResourceUsageCalculatorContext context,
            ICodeSetScheduleItemCalculatorContext itemContext, ICodeSetResourceCalculatorContext resourceContext,
            ICodeSetResourceIncomeCalculatorContext resourceIncomeContext)
        {
            // Allocations not flagged IsIncome are skipped, and this loop does not check whether
            // the percentages add up to more than one.
            foreach (var allocation in resourceIncomeContext.IncomeAllocations.Where(a => a.IsIncome))
            {
                // ResourceQuantity 10 with Percent 0.4 charges 4 to the allocation's code.
                var calculatedQuantity = resourceContext.ResourceQuantity * allocation.Percent;
                var usage = resourceContext.CodeAllocationValuesByCodeId[allocation.Code.Id];
                // Income is recorded against the effective parent item's id, and the amount
                // ApplyIncome returns is what is passed on to the child items.
                var incomeAllocated = usage.ApplyIncome(itemContext.EffectiveParentItemContext.EffectiveParentItemCalculationModel.Id, calculatedQuantity, resourceIncomeContext.ResourceRate);
                _incomeForChildItemResourceUsageProcessor.Process(context, itemContext, incomeAllocated, usage);

            }
        }
    }
}
