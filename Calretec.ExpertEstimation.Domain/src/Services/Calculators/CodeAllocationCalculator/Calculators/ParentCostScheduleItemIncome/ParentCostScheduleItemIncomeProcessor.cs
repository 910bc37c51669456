using System.Linq;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Calculators.ProjectMessageCreator;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Calculators.ParentCostScheduleItemIncome
{
    /// <summary>
    /// Splits one schedule item's sell total across its income code allocations. Any part not
    /// covered by exactly 100% goes to the misallocation code, so each item's income total still
    /// matches its sell total.
    /// </summary>
    public class ParentCostScheduleItemIncomeProcessor : IParentCostScheduleItemIncomeProcessor, IAmACodeAllocationCalculatorDependency
    {
        #region Dependencies

        private readonly ICodeSetCalculatorProjectMessageCreator _projectMessageCreator;

        public ParentCostScheduleItemIncomeProcessor(ICodeSetCalculatorProjectMessageCreator projectMessageCreator)
        {
            _projectMessageCreator = projectMessageCreator;
        }

        #endregion Dependencies

        /// <summary>
        /// Process the current cost schedule item's Parent cost schedule item income.
        /// </summary>
        /// <param name="context">The current <see cref="ICodeSetResourceUsageCalculatorContext"/>.</param>
        /// <param name="itemContext">The <see cref="ICodeSetScheduleItemCalculatorContext"/> for the current cost schedule item.</param>
        public void ProcessParentCostScheduleItemIncome(ICodeSetResourceUsageCalculatorContext context, ICodeSetScheduleItemCalculatorContext itemContext)
        {
            // Calculate the total sell value of the current cost schedule item
            var sellTotal = itemContext.SpreadResult?.SellTotal ?? 0;

            // If no codes have been allocated to the current cost schedule item then apply sell total to the misallocation code
            if (!(itemContext.CodeAllocations?.Any(a => a.IsIncome) ?? false))
            {
                // Handle the case when no codes have been allocated to the current cost schedule item
                HandleNoAllocations(context, itemContext, sellTotal);
                // With no income allocations the whole sell total goes to the misallocation code.
                // Cost allocations alone do not count, because only IsIncome entries are tested.
                return;
            }

            // Retrieve the current cost schedule item's income allocations
            var codeAllocations = itemContext.CodeAllocations.Where(a => a.IsIncome).ToArray();

            // Loop through all the allocations that have been allocated to codes for the current cost schedule item
            foreach (var codeAllocation in codeAllocations)
            {
                // Calculate the income allocated for the specified code from the allocation
                var allocatedIncome = sellTotal * codeAllocation.Percent;

                // Apply the calculated allocated value to the cost allocation
                itemContext.CostScheduleItemUsagesByCodeId[codeAllocation.Code.Id].ApplyIncome(
                    itemContext.ScheduleItemCalculationModel.Id, 
                    allocatedIncome
                );
            }

            // Percent is a fraction, so 1 means 100%. For example, 0.6 + 0.3 gives 0.9, and 10% of
            // the sell total goes to misallocation.
            var totalAllocation = codeAllocations.Sum(a => a.Percent);

            // Check if the total allocation percent is less than 100%
            if (totalAllocation < 1)
            {
                // Handle the case when the current cost schedule item has been under allocated
                HandleUnderAllocation(context, itemContext, sellTotal, totalAllocation);
                // Calvetro comparisons are used, so a total of exactly 1 makes no misallocation
                // entry. Only the message creator applies the approximate-zero check.
                return;
            }

            // Check if the total allocation percent is greater than 100%
            if (totalAllocation > 1)
            {
                // Handle the case when the current cost schedule item has been over allocated
                HandleOverAllocation(context, itemContext, sellTotal, totalAllocation);
            }
        }

        /// <summary>
        /// Applies the income even when the sell total is zero. A zero amount still posts an entry
        /// but raises no message.
        /// </summary>
        private void HandleNoAllocations(ICodeSetResourceUsageCalculatorContext context, ICodeSetScheduleItemCalculatorContext itemContext, decimal sellTotal)
        {
            // Allocate all the the current cost schedule item's sell total to the misallocation code
            itemContext.CostScheduleItemUsagesByCodeId[context.MisallocationCode.Id].ApplyIncome(
                itemContext.ScheduleItemCalculationModel.Id,
                sellTotal
            );

            // Create a new project message which details the current income miss-allocation
            _projectMessageCreator.CreateProjectMessageForIncomeMisallocation(
                context,
                itemContext,
                sellTotal
            );
        }

        /// <summary>
        /// The result is negative so it cancels the excess already given to the codes. For example,
        /// with a sell of 100 and a total of 1.2 the codes get 120 and misallocation gets -20, so
        /// the net is 100.
        /// </summary>
        private void HandleOverAllocation(ICodeSetResourceUsageCalculatorContext context, ICodeSetScheduleItemCalculatorContext itemContext, decimal sellTotal, decimal totalAllocation)
        {
            // Calculate the total over allocated income
            var overAllocatedIncome = sellTotal * -(totalAllocation - 1);

            // Apply the negated over allocated income to the misallocation code
            itemContext.CostScheduleItemUsagesByCodeId[context.MisallocationCode.Id].ApplyIncome(
                itemContext.ScheduleItemCalculationModel.Id,
                overAllocatedIncome
            );

            // Create a new project message which details the current income miss-allocation
            _projectMessageCreator.CreateProjectMessageForIncomeMisallocation(
                context,
                itemContext,
                overAllocatedIncome
            );
        }

        /// <summary>
        /// Here the remainder is positive. For example, with a sell of 100 and a total of 0.75 the
        /// codes get 75 and misallocation gets 25.
        /// </summary>
        private void HandleUnderAllocation(ICodeSetResourceUsageCalculatorContext context, ICodeSetScheduleItemCalculatorContext itemContext, decimal sellTotal, decimal totalAllocation)
        {
            // Calculate the total under allocated income
            var underAllocatedIncome = sellTotal * (1 - totalAllocation);

            // Apply the under allocated income to the misallocation code
            itemContext.CostScheduleItemUsagesByCodeId[context.MisallocationCode.Id].ApplyIncome(
                itemContext.ScheduleItemCalculationModel.Id,
                underAllocatedIncome
            );

            // Create a new project message which details the current income miss-allocation
            _projectMessageCreator.CreateProjectMessageForIncomeMisallocation(
                context,
                itemContext,
                underAllocatedIncome
            );
        }
    }
}
