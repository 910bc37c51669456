/*
 * Declares the message creator for code allocation. Two methods take an item context and a decimal
 * amount, one for cost misallocation and one for income misallocation. Two take only the usage
 * context, for ignored direct and ignored overhead allocations. One takes an exception message
 * string. All five return void.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Calculators.ProjectMessageCreator
{
    public interface ICodeSetCalculatorProjectMessageCreator : IAmACodeAllocationCalculatorDependency
    {
        void CreateProjectMessageForCostMisallocation(ICodeSetResourceUsageCalculatorContext context, ICodeSetScheduleItemCalculatorContext itemContext, decimal amount);
        void CreateProjectMessageForIncomeMisallocation(ICodeSetResourceUsageCalculatorContext context, ICodeSetScheduleItemCalculatorContext itemContext, decimal amount);
        void GenerateMessagesForIgnoredDirectCostScheduleAllocations(ICodeSetResourceUsageCalculatorContext context);
        void GenerateMessagesForIgnoredOverheadCostScheduleAllocations(ICodeSetResourceUsageCalculatorContext context);
        void GenerateCodeAllocationCalculationExceptionMessage(ICodeSetResourceUsageCalculatorContext context, string exceptionMessage);
    }
}
