/*
 * Declares the code flow calculation as a series of void steps. The first four narrow in scope,
 * each taking the previous step's arguments plus more: the whole code set, one code allocation
 * result, one schedule item under it, and that item on one cash flow daily result. Finer steps
 * then apply resource quantities and values, cost resource values, income and claim income to a
 * daily result model. With no return values, results go through the shared context and the models
 * passed in.
 */
using System;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Domain.Entities.CashFlowResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.CodeSetAllocationAggregate;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeFlowCalculator
{
    public interface ICodeFlowCalculator
    {
        void CalculateForCodeSet(ICodeFlowCalculatorContext context);
        void CalculateForCode(ICodeFlowCalculatorContext context, ICodeAllocationResult codeAllocationResult);
        void CalculateForScheduleItemPerCode(ICodeFlowCalculatorContext context, ICodeAllocationResult codeAllocationResult, Guid scheduleItemId);
        void CalculateForScheduleItemPerCodePerDailyResult(
            ICodeFlowCalculatorContext context, 
            ICodeAllocationResult codeAllocationResult,
            Guid scheduleItemId,
            ResourceUsage scheduleItemResourceUsage,
            ICashFlowScenarioDailyResult cashFlowDailyResult);

        void CalculateResourceQuantitiesAndValuesForDailyResult(
            ICodeFlowCalculatorContext context,
            Guid scheduleItemId,
            ResourceUsage codeAllocationScheduleItemResourceUsage, 
            ResourceUsage dailyResultResourceUsage,
            ICodeFlowDailyResultCalculationModel codeFlowDailyResult);

        /// <summary>
        /// Mirrors the method above but takes a cost resource usage in place of the daily result
        /// usage; the model has a separate ApplyCostValueForResource for such values.
        /// </summary>
        void CalculateCostResourceQuantitiesAndValuesForDailyResult(
            ICodeFlowCalculatorContext context,
            Guid scheduleItemId,
            ResourceUsage scheduleItemResourceUsage,
            ResourceUsage costResourceUsage,
            ICodeFlowDailyResultCalculationModel codeFlowDailyResult);

        void CalculateIncomeForDailyResult(
            ICodeFlowCalculatorContext context,
            Guid scheduleItemId,
            ICashFlowScenarioDailyResult cashFlowDailyResult,
            ICodeFlowDailyResultCalculationModel codeFlowDailyResult,
            decimal totalIncomeForScheduleItem,
            decimal codeAllocationIncomeForScheduleItem);

        /// <summary>
        /// Takes the same parameters as CalculateIncomeForDailyResult; the model records claim
        /// income apart from ordinary income.
        /// </summary>
        void CalculateClaimIncomeForDailyResult(
            ICodeFlowCalculatorContext context,
            Guid scheduleItemId,
            ICashFlowScenarioDailyResult cashFlowDailyResult,
            ICodeFlowDailyResultCalculationModel codeFlowDailyResult,
            decimal totalIncomeForScheduleItem,
            decimal codeAllocationIncomeForScheduleItem);
    }
}
