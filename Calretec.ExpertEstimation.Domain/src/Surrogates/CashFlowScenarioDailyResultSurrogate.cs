/*
 * Converts one CashFlowScenarioDailyResult period entity to and from an 18-field protobuf-net
 * contract. It holds per-activity resource usage and escalation values, resource-type totals, and
 * per-schedule-item and per-advanced-deferred-income amounts. Only the two per-activity maps are
 * rebuilt entry by entry through their own surrogate conversions. The remaining maps and scalars
 * pass across directly. The entity's Id is not a constructor argument and is restored after
 * construction. Null converts to null in both directions.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.CashFlowResultsAggregate;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class CashFlowScenarioDailyResultSurrogate
    {
        /// <summary>
        /// Id travels in the message even though the entity constructor does not take it, and the
        /// reverse operator restores it through an object initializer.
        /// </summary>
        [ProtoMember(1)]
        public Guid Id { get; }

        [ProtoMember(2)]
        public int PeriodNumber { get; }

        /// <summary>
        /// Values are per-activity surrogates, not entity objects, because both conversion
        /// operators rebuild this map one entry at a time.
        /// </summary>
        [ProtoMember(3)]
        public Dictionary<Guid, CashFlowScenarioResourceUsagePerActivitySurrogate> ResourceUsagePerActivity { get; }

        /// <summary>
        /// Keyed by the ResourceType enum, whose numeric values are what get encoded, so
        /// renumbering enum members changes how stored keys read back.
        /// </summary>
        [ProtoMember(4)]
        public Dictionary<ResourceType, decimal> ResourceTypeTotals { get; }

        [ProtoMember(5)]
        public Dictionary<ResourceType, decimal> AccruedResourceTypeTotals { get; }

        [ProtoMember(6)]
        public DateTime PeriodEndDate { get; }

        [ProtoMember(7)]
        public decimal PeriodDelta { get; }

        [ProtoMember(8)]
        public decimal CumulativeTotal { get; }

        [ProtoMember(9)]
        public decimal AdvancedDeferredCosts { get; }

        [ProtoMember(10)]
        public Dictionary<Guid, decimal> IncomePerScheduleItem { get; }

        [ProtoMember(11)]
        public Dictionary<Guid, decimal> ClaimIncomePerScheduleItem { get; }

        [ProtoMember(12)]
        public Dictionary<Guid, decimal> AccruedIncomePerScheduleItem { get; }

        [ProtoMember(13)]
        public Dictionary<Guid, decimal> IncomePerAdvancedDeferredIncome { get; }

        [ProtoMember(14)]
        public Dictionary<Guid, decimal> ClaimIncomePerAdvancedDeferredIncome { get; }

        [ProtoMember(15)]
        public Dictionary<Guid, decimal> AccruedIncomePerAdvancedDeferredIncome { get; }

        [ProtoMember(16)]
        public Dictionary<ResourceType, decimal> EscalationResourceTypeTotals { get; }

        [ProtoMember(17)]
        public Dictionary<ResourceType, decimal> EscalationAccruedResourceTypeTotals { get; }

        [ProtoMember(18)]
        public Dictionary<Guid, CashFlowScenarioActivityEscalationValueSurrogate> EscalationValuePerActivity { get; }

        /// <summary>
        /// Gives every map an empty dictionary and every scalar its default, so a surrogate built
        /// without arguments has no null maps. The argument order must mirror the full constructor.
        /// </summary>
        public CashFlowScenarioDailyResultSurrogate() : this(
            default,
            default,
            new Dictionary<Guid, CashFlowScenarioResourceUsagePerActivitySurrogate>(),
            new Dictionary<ResourceType, decimal>(),
            new Dictionary<ResourceType, decimal>(),
            default,
            default,
            default,
            default,
            new Dictionary<Guid, decimal>(),
            new Dictionary<Guid, decimal>(),
            new Dictionary<Guid, decimal>(),
            new Dictionary<Guid, decimal>(),
            new Dictionary<Guid, decimal>(),
            new Dictionary<Guid, decimal>(),
            new Dictionary<ResourceType, decimal>(),
            new Dictionary<ResourceType, decimal>(),
            new Dictionary<Guid, CashFlowScenarioActivityEscalationValueSurrogate>()
        )
        { }

        /// <summary>
        /// Parameters are positional, and many share a type: three decimals, six Guid-keyed decimal
        /// maps and four ResourceType-keyed maps. Swapping two of them in a call still compiles but
        /// silently moves values between fields.
        /// </summary>
        public CashFlowScenarioDailyResultSurrogate(
            Guid id,
            int periodNumber,
            Dictionary<Guid, CashFlowScenarioResourceUsagePerActivitySurrogate> resourceUsagePerActivity,
            Dictionary<ResourceType, decimal> resourceTypeTotals,
            Dictionary<ResourceType, decimal> accruedResourceTypeTotals,
            DateTime periodEndDate,
            decimal periodDelta,
            decimal cumulativeTotal,
            decimal advancedDeferredCosts,
            Dictionary<Guid, decimal> incomePerScheduleItem,
            Dictionary<Guid, decimal> claimIncomePerScheduleItem,
            Dictionary<Guid, decimal> accruedIncomePerScheduleItem,
            Dictionary<Guid, decimal> incomePerAdvancedDeferredIncome,
            Dictionary<Guid, decimal> claimIncomePerAdvancedDeferredIncome,
            Dictionary<Guid, decimal> accruedIncomePerAdvancedDeferredIncome,
            Dictionary<ResourceType, decimal> escalationResourceTypeTotals,
            Dictionary<ResourceType, decimal> escalationAccruedResourceTypeTotals,
            Dictionary<Guid, CashFlowScenarioActivityEscalationValueSurrogate> escalationValuePerActivity
            )
        {
            Id = id;
            PeriodNumber = periodNumber;
            ResourceUsagePerActivity = resourceUsagePerActivity;
            ResourceTypeTotals = resourceTypeTotals;
            AccruedResourceTypeTotals = accruedResourceTypeTotals;
            PeriodEndDate = periodEndDate;
            PeriodDelta = periodDelta;
            CumulativeTotal = cumulativeTotal;
            AdvancedDeferredCosts = advancedDeferredCosts;
            IncomePerScheduleItem = incomePerScheduleItem;
            ClaimIncomePerScheduleItem = claimIncomePerScheduleItem;
            AccruedIncomePerScheduleItem = accruedIncomePerScheduleItem;
            IncomePerAdvancedDeferredIncome = incomePerAdvancedDeferredIncome;
            ClaimIncomePerAdvancedDeferredIncome = claimIncomePerAdvancedDeferredIncome;
            AccruedIncomePerAdvancedDeferredIncome = accruedIncomePerAdvancedDeferredIncome;
            EscalationResourceTypeTotals = escalationResourceTypeTotals;
            EscalationAccruedResourceTypeTotals = escalationAccruedResourceTypeTotals;
            EscalationValuePerActivity = escalationValuePerActivity;
        }

        /// <summary>
        /// Each per-activity value is cast to its concrete class,
        /// CashFlowScenarioResourceUsagePerActivity or CashFlowScenarioActivityEscalationValue,
        /// before the surrogate conversion applies. A value of any other type therefore throws
        /// InvalidCastException here.
        /// </summary>
        public static implicit operator CashFlowScenarioDailyResultSurrogate(CashFlowScenarioDailyResult value)
        {
            // The other maps are cast straight to Dictionary. That succeeds only when the entity's
            // runtime object is null or a Dictionary with that key and value type; otherwise it
            // throws InvalidCastException.
            return value == null ? null : new CashFlowScenarioDailyResultSurrogate(
                value.Id,
                value.PeriodNumber,
                value.ResourceUsagePerActivity.ToDictionaryWithCapacity(
                    i => i.Key,
                    i => (CashFlowScenarioResourceUsagePerActivitySurrogate)(CashFlowScenarioResourceUsagePerActivity)i.Value
                ),
                (Dictionary<ResourceType, decimal>)value.ResourceTypeTotals,
                (Dictionary<ResourceType, decimal>)value.AccruedResourceTypeTotals,
                value.PeriodEndDate,
                value.PeriodDelta,
                value.CumulativeTotal,
                value.AdvancedDeferredCosts,
                (Dictionary<Guid, decimal>)value.IncomePerScheduleItem,
                (Dictionary<Guid, decimal>)value.ClaimIncomePerScheduleItem,
                (Dictionary<Guid, decimal>)value.AccruedIncomePerScheduleItem,
                (Dictionary<Guid, decimal>)value.IncomePerAdvancedDeferredIncome,
                (Dictionary<Guid, decimal>)value.ClaimIncomePerAdvancedDeferredIncome,
                (Dictionary<Guid, decimal>)value.AccruedIncomePerAdvancedDeferredIncome,
                (Dictionary<ResourceType, decimal>)value.EscalationResourceTypeTotals,
                (Dictionary<ResourceType, decimal>)value.EscalationAccruedResourceTypeTotals,
                value.EscalationValuePerActivity.ToDictionaryWithCapacity(
                    k => k.Key,
                    v => (CashFlowScenarioActivityEscalationValueSurrogate)(CashFlowScenarioActivityEscalationValue)v.Value
                )
                );
        }

        /// <summary>
        /// Each per-activity surrogate becomes the concrete entity class and is then widened to its
        /// interface, so the rebuilt maps have interface-typed values.
        /// </summary>
        public static implicit operator CashFlowScenarioDailyResult(CashFlowScenarioDailyResultSurrogate value)
        {
            // The entity constructor takes 17 arguments starting at PeriodNumber, one fewer than
            // the surrogate's 18, because Id is left out and assigned last in the initializer. The
            // plain maps and scalars are passed without conversion.
            return value == null ? null : new CashFlowScenarioDailyResult(
                value.PeriodNumber,
                value.ResourceUsagePerActivity.ToDictionaryWithCapacity(
                    i => i.Key,
                    i => (ICashFlowScenarioResourceUsagePerActivity)(CashFlowScenarioResourceUsagePerActivity)i.Value
                ),
                value.ResourceTypeTotals,
                value.AccruedResourceTypeTotals,
                value.PeriodEndDate,
                value.PeriodDelta,
                value.CumulativeTotal,
                value.AdvancedDeferredCosts,
                value.IncomePerScheduleItem,
                value.ClaimIncomePerScheduleItem,
                value.AccruedIncomePerScheduleItem,
                value.IncomePerAdvancedDeferredIncome,
                value.ClaimIncomePerAdvancedDeferredIncome,
                value.AccruedIncomePerAdvancedDeferredIncome,
                value.EscalationResourceTypeTotals,
                value.EscalationAccruedResourceTypeTotals,
                value.EscalationValuePerActivity.ToDictionaryWithCapacity(
                    k => k.Key,
                    v => (ICashFlowScenarioActivityEscalationValue)(CashFlowScenarioActivityEscalationValue)v.Value
                )
                )
                { Id = value.Id };
        }

    }
}
