/*
 * Options for a cash flow scenario: calendar, income delay, progress claim frequency and dates,
 * deferred costs and income with their processing method, cost payment processing and lags, and
 * escalation. The ten getters are matched by ten Set methods, and collections are passed in whole
 * as one IEnumerable rather than item by item.
 */
using Calretec.ExpertEstimation.Enums;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Interfaces
{
    public interface IHaveScenarioOptions : IGetPersisted
    {
        Guid CalendarId { get; }
        /// <summary>
        /// A whole number; the parameter name of SetIncomeCostDelay gives the unit as days.
        /// </summary>
        int IncomeDelay { get; }
        CashFlowScenarioProgressClaimFrequency ProgressClaimFrequency { get; }
        IEnumerable<IProgressClaimDate> ProgressClaimDates { get; }
        IEnumerable<IAdvancedDeferredCost> AdvancedDeferredCosts { get; }
        IEnumerable<IAdvancedDeferredIncome> AdvancedDeferredIncome { get; }
        AdvancedDeferredIncomeProcessingMethod AdvancedDeferredIncomeProcessingMethod { get; }
        IEnumerable<ICostPaymentProcessingItem> CostPaymentProcessingItems { get; }
        IEnumerable<ICostPaymentLagItem> CostPaymentLagItems { get; }
        ICashFlowScenarioEscalationOptions EscalationOptions { get; }
        /// <summary>
        /// The only setter here that returns void; every other one returns a bool.
        /// </summary>
        void SetCalendarId(Guid calendarId);
        bool SetIncomeCostDelay(int incomeCostDelayInDays);
        bool SetProgressClaimFrequency(CashFlowScenarioProgressClaimFrequency progressClaimFrequency);
        bool SetProgressClaimDates(IEnumerable<IProgressClaimDate> progressClaimDates);
        bool SetAdvancedDeferredCosts(IEnumerable<IAdvancedDeferredCost> advancedDeferredCosts);
        bool SetAdvancedDeferredIncome(IEnumerable<IAdvancedDeferredIncome> advancedDeferredIncome);
        bool SetAdvancedDeferredIncomeProcessingMethod(AdvancedDeferredIncomeProcessingMethod advancedDeferredIncomeProcessingMethod);
        bool SetCostPaymentProcessing(IEnumerable<ICostPaymentProcessingItem> costPaymentProcessingItems);
        bool SetCostPaymentLags(IEnumerable<ICostPaymentLagItem> costPaymentLagItems);
        bool SetEscalationOptions(ICashFlowScenarioEscalationOptions escalationOptions);
    }
}
