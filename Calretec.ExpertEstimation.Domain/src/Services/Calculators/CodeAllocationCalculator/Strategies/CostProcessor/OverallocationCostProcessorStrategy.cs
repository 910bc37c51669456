/*
 * When cost allocations total more than 1, takes the surplus share of the resource quantity back
 * off through the misallocation code's accumulator as a negative amount. It also creates a cost
 * misallocation project message. Under UseCodeAllocation, the same surplus share of the line
 * escalation value is subtracted there too.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Calculators;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Calculators.ProjectMessageCreator;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Strategies.CostProcessor
{
    public class OverallocationCostProcessorStrategy : ICostProcessorStrategy, IAmACodeAllocationCalculatorDependency
    {
        private readonly ICodeSetCalculatorProjectMessageCreator _codeSetCalculatorProjectMessageCreator;

        public OverallocationCostProcessorStrategy(ICodeSetCalculatorProjectMessageCreator codeSetCalculatorProjectMessageCreator)
        {
            _codeSetCalculatorProjectMessageCreator = codeSetCalculatorProjectMessageCreator;
        }

        public void Process(ICodeSetResourceUsageCalculatorContext context, ICodeSetScheduleItemCalculatorContext itemContext, ICodeSetResourceCalculatorContext resourceContext, ICodeSetResourceCostCalculatorContext resourceCostContext)
        {
            // A total of exactly 1.0 or less leaves everything untouched.
            if (resourceCostContext.TotalAllocation <= 1.0M)
            {
                return;
            }
            
            // No presence check is made, so the misallocation code must already be in the code
            // map.
            var accumulator = resourceContext.CodeAllocationValuesByCodeId[context.MisallocationCode.Id];

            // Example: ResourceQuantity 10 with TotalAllocation 1.2 gives -10 × 0.2 = -2, which
            // offsets the 20% beyond the full quantity.
            var quantity = (-1 * resourceContext.ResourceQuantity) * (resourceCostContext.TotalAllocation - 1.0M);
            if (!quantity.IsApproxZero())
            {
                accumulator.Accumulate(resourceContext.Resource, quantity, resourceContext.UnitsPerUnit);
                _codeSetCalculatorProjectMessageCreator.CreateProjectMessageForCostMisallocation(context, itemContext, quantity);
            }

            // This escalation step does not depend on the quantity check above, so it runs even
            // when the quantity was near zero.
            if (context.EscalationType != CodeSetEscalationAllocationType.UseCodeAllocation)
            {
                return;
            }

            // Need to ALSO add values to the Misallocation Code
            var escalationValue = (-1 * resourceContext.LineEscalationValue) * (resourceCostContext.TotalAllocation - 1.0M);
            accumulator.AppendEscalationValue(escalationValue, resourceContext.Resource.ResourceType);
        }
    }
}
