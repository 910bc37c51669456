/*
 * Holds the settings a scenario's cash flow calculation reads. The lists are held in private
 * fields and exposed as enumerables of their interfaces. After construction they change only
 * through setters, which copy the incoming items and swap in the new list only when it differs,
 * returning true in that case. Progress claim dates are compared on date and comment, escalation
 * options through CashFlowScenarioEscalationOptions.AreSame, and the other lists by their items'
 * own Equals in Replace. SetCalendarId is the one setter that reports nothing.
 */
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Entities.CashFlowScenarioAggregate
{
    /// <summary>
    /// The calculation options of a cash flow scenario: its calendar, income delay, progress
    /// claims, advanced deferred costs and income, cost payment processing and lags, and
    /// escalation. Each setter stores copies of the items it is given and reports whether anything
    /// changed.
    /// </summary>
    [ProtoContract(Surrogate = typeof(CashFlowScenarioOptionsSurrogate))]
    public class CashFlowScenarioOptions : IHaveScenarioOptions
    {
        /// <summary>
        /// Not readonly, because the setters replace each whole list instead of changing it.
        /// </summary>
        private List<ProgressClaimDate> _progressClaimDates = new List<ProgressClaimDate>();
        private List<AdvancedDeferredCost> _advancedDeferredCosts = new List<AdvancedDeferredCost>();
        private List<AdvancedDeferredIncome> _advancedDeferredIncome = new List<AdvancedDeferredIncome>();
        private List<CostPaymentProcessingItem> _costPaymentProcessingItems = new List<CostPaymentProcessingItem>();
        private List<CostPaymentLagItem> _costPaymentLagItems = new List<CostPaymentLagItem>();

        public CashFlowScenarioOptions()
        {
            // Everything else keeps its default value: the calendar id is Guid.Empty, the income
            // delay is 0 and the processing method is the enum's default.
            ProgressClaimFrequency = CashFlowScenarioProgressClaimFrequency.Monthly;
            EscalationOptions = new CashFlowScenarioEscalationOptions();
        }

        /// <summary>
        /// Default options on the given calendar: no income delay, monthly progress claims and
        /// escalation switched off.
        /// </summary>
        public CashFlowScenarioOptions(Guid calendarId) : this()
        {
            // Only the calendar differs from the parameterless defaults.
            CalendarId = calendarId;
        }

        /// <summary>
        /// The full form; null lists stay empty and null escalation options become switched-off
        /// defaults.
        /// </summary>
        public CashFlowScenarioOptions(Guid calendarId,
            int incomeDelay,
            CashFlowScenarioProgressClaimFrequency progressClaimFrequency,
            IEnumerable<ProgressClaimDate> progressClaimDates,
            IEnumerable<AdvancedDeferredCost> advancedDeferredCosts,
            IEnumerable<AdvancedDeferredIncome> advancedDeferredIncome,
            AdvancedDeferredIncomeProcessingMethod advancedDeferredIncomeProcessingMethod,
            IEnumerable<CostPaymentProcessingItem> costPaymentProcessingItems,
            IEnumerable<CostPaymentLagItem> costPaymentLagItems,
            CashFlowScenarioEscalationOptions escalationOptions)
        {
            CalendarId = calendarId;
            IncomeDelay = incomeDelay;
            ProgressClaimFrequency = progressClaimFrequency;
            AdvancedDeferredIncomeProcessingMethod = advancedDeferredIncomeProcessingMethod;
            // Unlike the setters, the constructor adds the given item instances to its lists as
            // they are, without making copies.
            if (progressClaimDates != null) _progressClaimDates.AddRange(progressClaimDates);
            if (advancedDeferredCosts != null) _advancedDeferredCosts.AddRange(advancedDeferredCosts);
            if (advancedDeferredIncome != null) _advancedDeferredIncome.AddRange(advancedDeferredIncome);
            if (costPaymentProcessingItems != null) _costPaymentProcessingItems.AddRange(costPaymentProcessingItems);
            if (costPaymentLagItems != null) _costPaymentLagItems.AddRange(costPaymentLagItems);
            // Here the given instance is kept; only a null is replaced.
            EscalationOptions = escalationOptions ?? new CashFlowScenarioEscalationOptions();
        }

        public Guid CalendarId { get; private set; }
        public int IncomeDelay { get; private set; }
        public CashFlowScenarioProgressClaimFrequency ProgressClaimFrequency { get; private set; }
        public IEnumerable<IProgressClaimDate> ProgressClaimDates => _progressClaimDates;
        public IEnumerable<IAdvancedDeferredCost> AdvancedDeferredCosts => _advancedDeferredCosts;
        public IEnumerable<IAdvancedDeferredIncome> AdvancedDeferredIncome => _advancedDeferredIncome;
        public AdvancedDeferredIncomeProcessingMethod AdvancedDeferredIncomeProcessingMethod { get; private set; }
        public IEnumerable<ICostPaymentProcessingItem> CostPaymentProcessingItems => _costPaymentProcessingItems;
        public IEnumerable<ICostPaymentLagItem> CostPaymentLagItems => _costPaymentLagItems;
        public ICashFlowScenarioEscalationOptions EscalationOptions { get; private set; }

        /// <summary>
        /// Sets the value without any change check and without reporting whether it changed.
        /// </summary>
        public void SetCalendarId(Guid calendarId)
        {
            CalendarId = calendarId;
        }

        /// <summary>
        /// The value is stored in IncomeDelay. Setting 30 when it is already 30 returns false and
        /// changes nothing.
        /// </summary>
        public bool SetIncomeCostDelay(int incomeCostDelayInDays)
        {
            if (IncomeDelay == incomeCostDelayInDays) return false;
            IncomeDelay = incomeCostDelayInDays;
            return true;
        }

        public bool SetProgressClaimFrequency(CashFlowScenarioProgressClaimFrequency progressClaimFrequency)
        {
            if (ProgressClaimFrequency == progressClaimFrequency) return false;
            ProgressClaimFrequency = progressClaimFrequency;
            return true;
        }

        /// <summary>
        /// Dates are the same when each has the same date and comment, in the same order.
        /// </summary>
        public bool SetProgressClaimDates(IEnumerable<IProgressClaimDate> progressClaimDates)
        {
            // Each incoming date is copied through the ProgressClaimDate constructor, and a null
            // sequence counts as empty, so null against no current dates returns false.
            var dates = (progressClaimDates ?? Enumerable.Empty<IProgressClaimDate>()).Select(d => new ProgressClaimDate(d)).ToList();
            // Only date and comment are compared, in order; two dates that match on both but
            // differ in any other member count as unchanged.
            if (dates.Select(d => (d.Date, d.Comment)).SequenceEqual(_progressClaimDates.Select(d => (d.Date, d.Comment)))) return false;
            _progressClaimDates = dates;
            return true;
        }

        /// <summary>
        /// These three list setters share Replace, so their change checks rely on each item type's
        /// Equals.
        /// </summary>
        public bool SetAdvancedDeferredCosts(IEnumerable<IAdvancedDeferredCost> advancedDeferredCosts) =>
            Replace(ref _advancedDeferredCosts, advancedDeferredCosts, c => new AdvancedDeferredCost(c));

        public bool SetAdvancedDeferredIncome(IEnumerable<IAdvancedDeferredIncome> advancedDeferredIncome) =>
            Replace(ref _advancedDeferredIncome, advancedDeferredIncome, i => new AdvancedDeferredIncome(i));

        public bool SetAdvancedDeferredIncomeProcessingMethod(AdvancedDeferredIncomeProcessingMethod advancedDeferredIncomeProcessingMethod)
        {
            if (AdvancedDeferredIncomeProcessingMethod == advancedDeferredIncomeProcessingMethod) return false;
            AdvancedDeferredIncomeProcessingMethod = advancedDeferredIncomeProcessingMethod;
            return true;
        }

        public bool SetCostPaymentProcessing(IEnumerable<ICostPaymentProcessingItem> costPaymentProcessingItems) =>
            Replace(ref _costPaymentProcessingItems, costPaymentProcessingItems, i => new CostPaymentProcessingItem(i));

        public bool SetCostPaymentLags(IEnumerable<ICostPaymentLagItem> costPaymentLagItems) =>
            Replace(ref _costPaymentLagItems, costPaymentLagItems, i => new CostPaymentLagItem(i));

        /// <summary>
        /// A null value means default options, so passing null while escalation is already off with
        /// no node or code set options returns false.
        /// </summary>
        public bool SetEscalationOptions(ICashFlowScenarioEscalationOptions escalationOptions)
        {
            var options = escalationOptions ?? new CashFlowScenarioEscalationOptions();
            // A change is judged by value, so an equal set of options given as a new instance is
            // not stored.
            if (CashFlowScenarioEscalationOptions.AreSame(EscalationOptions, options)) return false;
            // The instance given is stored as it is, not copied like the list items.
            EscalationOptions = options;
            return true;
        }

        /// <summary>
        /// Copies the items and keeps them when they differ, by the items' own Equals and in
        /// order, from those held now.
        /// </summary>
        private static bool Replace<TItem, TSource>(ref List<TItem> current, IEnumerable<TSource> items, Func<TSource, TItem> copy)
        {
            // Copies are made before the comparison, so the check runs the copies' Equals against
            // the items held now.
            var copies = (items ?? Enumerable.Empty<TSource>()).Select(copy).ToList();
            // SequenceEqual uses the default comparer of TItem and needs the same length and the
            // same order.
            if (copies.SequenceEqual(current)) return false;
            // Through ref, the caller's field is replaced by the new list.
            current = copies;
            return true;
        }
    }
}
