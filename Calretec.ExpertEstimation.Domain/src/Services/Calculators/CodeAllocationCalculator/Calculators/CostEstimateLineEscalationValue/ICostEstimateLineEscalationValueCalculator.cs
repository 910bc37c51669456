/*
 * Declares a calculator that takes an item context, a cost estimate line context and a resource
 * quantity, and returns nothing, so its output goes somewhere other than a return value.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Calculators.CostEstimateLineEscalationValue
{
    public interface ICostEstimateLineEscalationValueCalculator : IAmACodeAllocationCalculatorDependency
    {
        void Calculate(ICodeSetScheduleItemCalculatorContext itemContext, ICodeSetCostEstimateLineCalculatorContext celContext, decimal costEstimateResourceQuantity);
    }
}
