/*
 * Handles income allocations that add up to more than the whole resource. The excess share is
 * charged as a negative quantity to the context's misallocation code. That income is then spread
 * to the parent's child items and reported as a project message. Allocations totalling one or less
 * are left alone.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Calculators;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Calculators.ProjectMessageCreator;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.Accumulators;
using Calretec.ExpertEstimation.Exceptions;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Strategies.IncomeProcessor
{
    public class OverallocationIncomeProcessorStrategy : IIncomeProcessorStrategy, IAmACodeAllocationCalculatorDependency
    {
        private readonly ICodeSetCalculatorProjectMessageCreator _codeSetCalculatorProjectMessageCreator;
        private readonly IIncomeForChildItemResourceUsageProcessor _incomeForChildItemResourceUsageProcessor;

        public OverallocationIncomeProcessorStrategy(
            ICodeSetCalculatorProjectMessageCreator codeSetCalculatorProjectMessageCreator,
            IIncomeForChildItemResourceUsageProcessor incomeForChildItemResourceUsageProcessor)
        {
            _codeSetCalculatorProjectMessageCreator = codeSetCalculatorProjectMessageCreator;
            _incomeForChildItemResourceUsageProcessor = incomeForChildItemResourceUsageProcessor;
        }

        public void Process(ICodeSetResourceUsageCalculatorContext context,
            ICodeSetScheduleItemCalculatorContext itemContext, ICodeSetResourceCalculatorContext resourceContext,
            ICodeSetResourceIncomeCalculatorContext resourceIncomeContext)
        {
            // Only totals strictly above one count; exactly 1 is treated as fully allocated.
            if (resourceIncomeContext.TotalAllocation > decimal.One)
            {
                // A negative excess quantity: ResourceQuantity 10 with TotalAllocation 1.25 gives
                // -1 × 10 × 0.25 = -2.5, which offsets the over-allocated part.
                var misAllocationResourceQuantity = decimal.MinusOne * resourceContext.ResourceQuantity * 
                    (resourceIncomeContext.TotalAllocation - decimal.One);
                // The misallocation code must already have an accumulator in the resource context.
                // Otherwise an ExpertEstimationException is thrown, the exception type that
                // CodeSetResourceUsageCalculator.Calculate reports as an exception message.
                if (!resourceContext.CodeAllocationValuesByCodeId.ContainsKey(context.MisallocationCode.Id))
                {
                    throw new ExpertEstimationException(
                        "Misallocation Code is not present in Code AllocationValuesBy Code Id.");
                }
                var misAllocationCodeUsage = resourceContext.CodeAllocationValuesByCodeId[context.MisallocationCode.Id];

                // The amount ApplyIncome returns, not the raw quantity, is what gets spread to the
                // child items next.
                var incomeAllocated = misAllocationCodeUsage.ApplyIncome(
                    itemContext.EffectiveParentItemContext.EffectiveParentItemCalculationModel.Id,
                    misAllocationResourceQuantity,
                    resourceIncomeContext.ResourceRate);

                _incomeForChildItemResourceUsageProcessor.Process(context, itemContext, incomeAllocated, misAllocationCodeUsage);

                // The message records the negative excess quantity for the item whose allocations
                // went over.
                _codeSetCalculatorProjectMessageCreator.CreateProjectMessageForIncomeMisallocation(
                    context,
                    itemContext,
                    misAllocationResourceQuantity);

            }
        }
    }
}
