/*
 * When the code set assigns escalation to a specific code, adds the resource's whole line
 * escalation value, tagged with its resource type, to that escalation code's accumulator. The
 * value is not split by any allocation percent. Any other escalation type returns at once. If the
 * escalation code is not in the resource context's code map, nothing is added and no error is
 * raised.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Calculators;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Strategies.CostProcessor
{
    public class AddEscalationToSpecificCodeCostProcessorStrategy : ICostProcessorStrategy, IAmACodeAllocationCalculatorDependency
    {
        public void Process(ICodeSetResourceUsageCalculatorContext context, ICodeSetScheduleItemCalculatorContext itemContext, ICodeSetResourceCalculatorContext resourceContext, ICodeSetResourceCostCalculatorContext resourceCostContext)
        {
            if (context.EscalationType != CodeSetEscalationAllocationType.AssignEscalationToSpecificCode)
            {
                return;
            }

            // Need to add values to the Escalation Code
            if (resourceContext.CodeAllocationValuesByCodeId.ContainsKey(context.EscalationValueCodeId.GetValueOrDefault()))
            {
                resourceContext.CodeAllocationValuesByCodeId[context.EscalationValueCodeId.GetValueOrDefault()].AppendEscalationValue(resourceContext.LineEscalationValue, resourceContext.Resource.ResourceType);
            }
        }
    }
}
