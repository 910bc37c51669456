/*
 * Converts a code allocation result to and from a protobuf contract so it can be serialized; the
 * two implicit operators are the only bridge between the result and its surrogate. Going out, the
 * per-schedule-item resource usages are rebuilt into a dictionary of surrogates, and two of the
 * result's dictionaries are cast to the concrete Dictionary type the contract uses. Coming back,
 * those usages are converted back and all other members are handed to the result's constructor
 * unchanged. Null maps to null both ways.
 */
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Domain.Entities.CodeSetAllocationAggregate;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Serialization.Surrogates;
using ProtoBuf;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    /// <summary>
    /// Each ProtoMember number is the field's wire tag, so renumbering one stops data written with
    /// the old numbers from being read back into the same property.
    /// </summary>
    [ProtoContract]
    public class CodeAllocationResultSurrogate
    {
        [ProtoMember(1)] public Guid CodeId { get; }
        [ProtoMember(2)] public ResourceUsageSurrogate ResourceUsage { get; }
        [ProtoMember(3)] public Dictionary<ResourceType, decimal> ResourceTypeAmount { get; }
        [ProtoMember(4)] public Dictionary<Guid, ResourceUsageSurrogate> ScheduleItemResourceUsage { get; }
        [ProtoMember(5)] public Dictionary<Guid, decimal> IncomePerScheduleItem { get; }
        [ProtoMember(6)] public Dictionary<ResourceType, decimal> EscalationValuePerResourceType { get; }
        [ProtoMember(7)] public Dictionary<Guid, decimal> CarbonFactorUsage { get; }

        /// <summary>
        /// Starts every dictionary empty rather than null; CodeId stays Guid.Empty and
        /// ResourceUsage stays null until set.
        /// </summary>
        public CodeAllocationResultSurrogate()
        {
            ResourceTypeAmount = new Dictionary<ResourceType, decimal>();
            ScheduleItemResourceUsage = new Dictionary<Guid, ResourceUsageSurrogate>();
            IncomePerScheduleItem = new Dictionary<Guid, decimal>();
            EscalationValuePerResourceType = new Dictionary<ResourceType, decimal>();
            CarbonFactorUsage = new Dictionary<Guid, decimal>();
        }

        /// <summary>
        /// carbonFactorUsage comes fourth here though it is wire member 7, so callers passing
        /// arguments by position must follow this order, which matches the CodeAllocationResult
        /// constructor, not the tag order. Each dictionary reference is stored as given, and null
        /// is not rejected.
        /// </summary>
        public CodeAllocationResultSurrogate(Guid codeId, ResourceUsageSurrogate resourceUsage,
            Dictionary<ResourceType, decimal> resourceTypeAmount, Dictionary<Guid, decimal> carbonFactorUsage,
            Dictionary<Guid, ResourceUsageSurrogate> scheduleItemResourceUsage, Dictionary<Guid, decimal> incomePerScheduleItem, Dictionary<ResourceType, decimal> escalationValuePerResourceType)
        {
            CodeId = codeId;
            ResourceUsage = resourceUsage;
            ResourceTypeAmount = resourceTypeAmount;
            CarbonFactorUsage = carbonFactorUsage;
            ScheduleItemResourceUsage = scheduleItemResourceUsage;
            IncomePerScheduleItem = incomePerScheduleItem;
            EscalationValuePerResourceType = escalationValuePerResourceType;
        }

        /// <summary>
        /// Only ScheduleItemResourceUsage gets a new dictionary, with the same keys and each value
        /// converted to ResourceUsageSurrogate. The casts on IncomePerScheduleItem and
        /// EscalationValuePerResourceType succeed only when the object behind them is a Dictionary;
        /// any other implementation throws InvalidCastException.
        /// </summary>
        public static implicit operator CodeAllocationResultSurrogate(CodeAllocationResult value)
        {
            if (value == null) { return null; }

            return new CodeAllocationResultSurrogate(
                                                      value.CodeId,
                                                      value.ResourceUsage,
                                                      value.ResourceTypeAmount,
                                                      value.CarbonFactorUsage,
                                                      value.ScheduleItemResourceUsage.ToDictionaryWithCapacity(v => v.Key, v => (ResourceUsageSurrogate)v.Value),
                                                      (Dictionary<Guid, decimal>)value.IncomePerScheduleItem,
                                                      (Dictionary<ResourceType, decimal>)value.EscalationValuePerResourceType);
        }

        /// <summary>
        /// Reverse of the operator above: each schedule item's surrogate is converted back to
        /// ResourceUsage, and the other dictionaries are passed on as the surrogate holds them.
        /// </summary>
        public static implicit operator CodeAllocationResult(CodeAllocationResultSurrogate value)
        {
            if (value == null) { return null; }

            var scheduleItemResourceUsage = value.ScheduleItemResourceUsage.ToDictionaryWithCapacity(v => v.Key, v => (ResourceUsage)v.Value);

            return new CodeAllocationResult(
                                             value.CodeId,
                                             value.ResourceUsage,
                                             value.ResourceTypeAmount,
                                             value.CarbonFactorUsage,
                                             scheduleItemResourceUsage,
                                             value.IncomePerScheduleItem,
                                             value.EscalationValuePerResourceType);
        }


    }
}
