/*
 * Handles cost allocations that total less than 1. The unallocated share of the resource quantity
 * is added to the misallocation code's accumulator and reported through a cost misallocation
 * project message. Under UseCodeAllocation, the same share of the line escalation value is
 * appended there as well.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Calculators;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Calculators.ProjectMessageCreator;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.Accumulators;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Strategies.CostProcessor
{
    public class UnderallocationCostProcessorStrategy : ICostProcessorStrategy, IAmACodeAllocationCalculatorDependency
    {
        private readonly ICodeSetCalculatorProjectMessageCreator _codeSetCalculatorProjectMessageCreator;

        public UnderallocationCostProcessorStrategy(ICodeSetCalculatorProjectMessageCreator codeSetCalculatorProjectMessageCreator)
        {
            _codeSetCalculatorProjectMessageCreator = codeSetCalculatorProjectMessageCreator;
        }

        public void Process(ICodeSetResourceUsageCalculatorContext context, ICodeSetScheduleItemCalculatorContext itemContext, ICodeSetResourceCalculatorContext resourceContext, ICodeSetResourceCostCalculatorContext resourceCostContext)
        {
            // A total of 1.0 or more returns at once, so an exactly full allocation adds nothing.
            if (resourceCostContext.TotalAllocation >= 1.0M)
            {
                return;
            }
            
            // Looked up without a presence check, so the misallocation code must be in the code
            // map.
            var accumulator = resourceContext.CodeAllocationValuesByCodeId[context.MisallocationCode.Id];

            // Example: ResourceQuantity 10 and TotalAllocation 0.75 give 10 × 0.25 = 2.5 for the
            // misallocation code. A near-zero result skips both the accumulation and the message.
            var quantity = resourceContext.ResourceQuantity * (1.0M - resourceCostContext.TotalAllocation);
            if (!quantity.IsApproxZero())
            {
                accumulator.Accumulate(resourceContext.Resource, quantity, resourceContext.UnitsPerUnit);
                _codeSetCalculatorProjectMessageCreator.CreateProjectMessageForCostMisallocation(context, itemContext, quantity);
            }

            // The escalation share is appended even if the quantity step above was skipped.
            if (context.EscalationType != CodeSetEscalationAllocationType.UseCodeAllocation)
            {
                return;
            }

            // Need to ALSO add values to the Misallocation Code
            var escalationValue = resourceContext.LineEscalationValue * (1.0M - resourceCostContext.TotalAllocation);
            accumulator.AppendEscalationValue(escalationValue, resourceContext.Resource.ResourceType);
        }
    }
}
