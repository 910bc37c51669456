/*
 * Wraps a cash flow scenario's options for protobuf-net: the calendar, income delay, progress
 * claim frequency and dates, deferred cost and income entries, cost payment processing and lag
 * items, and escalation settings. Each collection holds surrogates of its own. The two implicit
 * operators walk every list and convert it item by item into a new list, so surrogate and domain
 * objects share no list instances. Nested escalation options go through the
 * CashFlowScenarioEscalationOptionsSurrogate operators, which convert their resource node and code
 * set entries in turn. A null input converts to null in either direction.
 */
using Calretec.ExpertEstimation.Domain.Entities.CashFlowScenarioAggregate;
using Calretec.ExpertEstimation.Enums;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Linq;


namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class CashFlowScenarioOptionsSurrogate
    {
        /// <summary>
        /// Tags 1 to 10 define the wire layout in the same order as the constructor parameters, and
        /// renumbering breaks reading of data written with the old numbers.
        /// </summary>
        [ProtoMember(1)]
        public Guid CalendarId { get; }

        /// <summary>
        /// Stored as a plain int, and both conversions copy it unchanged.
        /// </summary>
        [ProtoMember(2)]
        public int IncomeDelay { get; }

        [ProtoMember(3)]
        public CashFlowScenarioProgressClaimFrequency ProgressClaimFrequency { get; }

        [ProtoMember(4)]
        public List<ProgressClaimDateSurrogate> ProgressClaimDates { get; }

        [ProtoMember(5)]
        public List<AdvancedDeferredCostSurrogate> AdvancedDeferredCosts { get; }

        [ProtoMember(6)]
        public List<AdvancedDeferredIncomeSurrogate> AdvancedDeferredIncome { get; }

        [ProtoMember(7)]
        public AdvancedDeferredIncomeProcessingMethod AdvancedDeferredIncomeProcessingMethod { get; }

        [ProtoMember(8)]
        public List<CostPaymentProcessingItemSurrogate> CostPaymentProcessingItems { get; }

        [ProtoMember(9)]
        public List<CostPaymentLagItemSurrogate> CostPaymentLagItems { get; }

        [ProtoMember(10)]
        public CashFlowScenarioEscalationOptionsSurrogate EscalationOptions { get; }

        /// <summary>
        /// Sets every list to an empty list and EscalationOptions to a default instance whose
        /// arrays are empty, so converting an object built this way never meets a null collection.
        /// </summary>
        public CashFlowScenarioOptionsSurrogate()
        {
            ProgressClaimDates = new List<ProgressClaimDateSurrogate>();
            AdvancedDeferredCosts = new List<AdvancedDeferredCostSurrogate>();
            AdvancedDeferredIncome = new List<AdvancedDeferredIncomeSurrogate>();
            CostPaymentProcessingItems = new List<CostPaymentProcessingItemSurrogate>();
            CostPaymentLagItems = new List<CostPaymentLagItemSurrogate>();
            EscalationOptions = new CashFlowScenarioEscalationOptionsSurrogate();
        }

        /// <summary>
        /// Stores the given lists by reference without copying, and keeps the escalation argument
        /// as given, including null.
        /// </summary>
        public CashFlowScenarioOptionsSurrogate(Guid calendarId, int incomeDelay, CashFlowScenarioProgressClaimFrequency progressClaimFrequency, List<ProgressClaimDateSurrogate> progressClaimDates, List<AdvancedDeferredCostSurrogate> advancedDeferredCosts, List<AdvancedDeferredIncomeSurrogate> advancedDeferredIncome, AdvancedDeferredIncomeProcessingMethod advancedDeferredIncomeProcessingMethod, List<CostPaymentProcessingItemSurrogate> costPaymentProcessingItems, List<CostPaymentLagItemSurrogate> costPaymentLagItems, CashFlowScenarioEscalationOptionsSurrogate escalation)
        {
            CalendarId = calendarId;
            IncomeDelay = incomeDelay;
            ProgressClaimFrequency = progressClaimFrequency;
            ProgressClaimDates = progressClaimDates;
            AdvancedDeferredCosts = advancedDeferredCosts;
            AdvancedDeferredIncome = advancedDeferredIncome;
            AdvancedDeferredIncomeProcessingMethod = advancedDeferredIncomeProcessingMethod;
            CostPaymentProcessingItems = costPaymentProcessingItems;
            CostPaymentLagItems = costPaymentLagItems;
            EscalationOptions = escalation;
        }

        /// <summary>
        /// Items are cast to their domain types before the surrogate operators apply.
        /// EscalationOptions takes the same double cast, and a null there becomes a null surrogate.
        /// </summary>
        public static implicit operator CashFlowScenarioOptionsSurrogate(CashFlowScenarioOptions value)
        {
            return value == null
                ? null
                : new CashFlowScenarioOptionsSurrogate(
                    value.CalendarId, 
                    value.IncomeDelay, 
                    value.ProgressClaimFrequency, 
                    value.ProgressClaimDates.Select(i => (ProgressClaimDateSurrogate)(ProgressClaimDate)i).ToList(), 
                    value.AdvancedDeferredCosts.Select(i => (AdvancedDeferredCostSurrogate)(AdvancedDeferredCost)i).ToList(), 
                    value.AdvancedDeferredIncome.Select(i => (AdvancedDeferredIncomeSurrogate)(AdvancedDeferredIncome)i).ToList(), 
                    value.AdvancedDeferredIncomeProcessingMethod,
                    value.CostPaymentProcessingItems.Select(i => (CostPaymentProcessingItemSurrogate)(CostPaymentProcessingItem)i).ToList(),
                    value.CostPaymentLagItems.Select(i => (CostPaymentLagItemSurrogate)(CostPaymentLagItem)i).ToList(),
                    (CashFlowScenarioEscalationOptionsSurrogate)(CashFlowScenarioEscalationOptions) value.EscalationOptions);
        }

        /// <summary>
        /// Surrogate items need one cast each. EscalationOptions is handed over as a surrogate, and
        /// the implicit operator to CashFlowScenarioEscalationOptions converts it, turning null
        /// into null.
        /// </summary>
        public static implicit operator CashFlowScenarioOptions(CashFlowScenarioOptionsSurrogate value)
        {
            return value == null
                ? null
                : new CashFlowScenarioOptions(
                    value.CalendarId, 
                    value.IncomeDelay, 
                    value.ProgressClaimFrequency, 
                    value.ProgressClaimDates.Select(i => (ProgressClaimDate)i).ToList(),
                    value.AdvancedDeferredCosts.Select(i => (AdvancedDeferredCost)i).ToList(), 
                    value.AdvancedDeferredIncome.Select(i => (AdvancedDeferredIncome)i).ToList(), 
                    value.AdvancedDeferredIncomeProcessingMethod, 
                    value.CostPaymentProcessingItems.Select(i => (CostPaymentProcessingItem)i).ToList(),
                    value.CostPaymentLagItems.Select(i => (CostPaymentLagItem)i).ToList(),
                    value.EscalationOptions);
        }

    }


}
