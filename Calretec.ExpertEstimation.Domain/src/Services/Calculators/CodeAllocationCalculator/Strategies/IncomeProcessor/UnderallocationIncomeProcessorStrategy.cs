/*
 * Handles income allocations that total less than 1 for a resource. The unallocated share of the
 * resource quantity is applied as income to the misallocation code's accumulator, against the
 * effective parent item's id and at the resource rate. The quantity that ApplyIncome returns is
 * passed, with that accumulator, to the child-item income processor. An income misallocation
 * message is then created.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Calculators;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Calculators.ProjectMessageCreator;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.Accumulators;
using Calretec.ExpertEstimation.Exceptions;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Strategies.IncomeProcessor
{
    public class UnderallocationIncomeProcessorStrategy : IIncomeProcessorStrategy, IAmACodeAllocationCalculatorDependency
    {
        private readonly ICodeSetCalculatorProjectMessageCreator _codeSetCalculatorProjectMessageCreator;
        private readonly IIncomeForChildItemResourceUsageProcessor _incomeForChildItemResourceUsageProcessor;

        public UnderallocationIncomeProcessorStrategy(ICodeSetCalculatorProjectMessageCreator codeSetCalculatorProjectMessageCreator, IIncomeForChildItemResourceUsageProcessor incomeForChildItemResourceUsageProcessor)
        {
            _codeSetCalculatorProjectMessageCreator = codeSetCalculatorProjectMessageCreator;
            _incomeForChildItemResourceUsageProcessor = incomeForChildItemResourceUsageProcessor;
        }

        public void Process(ICodeSetResourceUsageCalculatorContext context, ICodeSetScheduleItemCalculatorContext itemContext, ICodeSetResourceCalculatorContext resourceContext, ICodeSetResourceIncomeCalculatorContext resourceIncomeContext)
        {
            // A total of 1.0 or more leaves the accumulators unchanged.
            if (resourceIncomeContext.TotalAllocation >= 1.0M)
            {
                return;
            }

            // Example: ResourceQuantity 8 and TotalAllocation 0.5 give an income quantity of 4.
            // There is no near-zero check, so any total below 1 produces a message.
            var incomeQuantity = resourceContext.ResourceQuantity * (1.0M - resourceIncomeContext.TotalAllocation);

            // A missing misallocation code is reported with ExpertEstimationException before the
            // lookup.
            if (!resourceContext.CodeAllocationValuesByCodeId.ContainsKey(context.MisallocationCode.Id))
            {
                throw new ExpertEstimationException("Misallocation Code is not present in Code AllocationValuesBy Code Id.");
            }

            var accumulator = resourceContext.CodeAllocationValuesByCodeId[context.MisallocationCode.Id];
            // The child-item processor receives the quantity ApplyIncome returns, while the
            // message below reports the full incomeQuantity.
            var allocatedIncomeQuantity = accumulator.ApplyIncome(itemContext.EffectiveParentItemContext.EffectiveParentItemCalculationModel.Id, incomeQuantity, resourceIncomeContext.ResourceRate);
            _incomeForChildItemResourceUsageProcessor.Process(context, itemContext, allocatedIncomeQuantity, accumulator);

            _codeSetCalculatorProjectMessageCreator.CreateProjectMessageForIncomeMisallocation(context, itemContext, incomeQuantity);
        }
    }
}
