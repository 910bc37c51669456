/*
 * Converts an activity's resource usage between the domain
 * CashFlowScenarioResourceUsagePerActivity and this protobuf-net contract, with cost and accrued
 * usage each held in a table keyed by schedule item Guid. The implicit operators map null to null.
 * Otherwise they copy the activity id and rebuild both tables through ToDictionaryWithCapacity,
 * converting every value between ResourceUsage and ResourceUsageSurrogate with a cast. Keys pass
 * through unchanged, so a schedule item keeps the same Guid on both sides.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Domain.Entities.CashFlowResultsAggregate;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Serialization.Surrogates;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class CashFlowScenarioResourceUsagePerActivitySurrogate
    {
        [ProtoMember(1)]
        public Guid ActivityId { get; }

        [ProtoMember(2)]
        public Dictionary<Guid, ResourceUsageSurrogate> CostResourceUsageByScheduleItemId { get; }

        [ProtoMember(3)]
        public Dictionary<Guid, ResourceUsageSurrogate> AccruedResourceUsageByScheduleItemId { get; }

        /// <summary>
        /// Parameterless constructor for deserialization. Both tables start empty because Protocol
        /// Buffers writes nothing for an empty map, which keeps them non-null for the operators
        /// below.
        /// </summary>
        public CashFlowScenarioResourceUsagePerActivitySurrogate()
        {
            CostResourceUsageByScheduleItemId = new Dictionary<Guid, ResourceUsageSurrogate>();
            AccruedResourceUsageByScheduleItemId = new Dictionary<Guid, ResourceUsageSurrogate>();
        }

        public CashFlowScenarioResourceUsagePerActivitySurrogate(
            Guid activityId,
            Dictionary<Guid, ResourceUsageSurrogate> costResourceUsageByScheduleItemId,
            Dictionary<Guid, ResourceUsageSurrogate> accruedResourceUsageByScheduleItemId)
        {
            ActivityId = activityId;
            CostResourceUsageByScheduleItemId = costResourceUsageByScheduleItemId;
            AccruedResourceUsageByScheduleItemId = accruedResourceUsageByScheduleItemId;
        }

        public static implicit operator CashFlowScenarioResourceUsagePerActivitySurrogate(CashFlowScenarioResourceUsagePerActivity value)
        {
            // Each entry value is cast to ResourceUsageSurrogate, so nested usage objects are
            // converted by that type's own conversion rather than stored as domain objects.
            return value == null ? null : new CashFlowScenarioResourceUsagePerActivitySurrogate(
                value.ActivityId,
                value.CostResourceUsageByScheduleItemId.ToDictionaryWithCapacity(i => i.Key, i => (ResourceUsageSurrogate)i.Value),
                value.AccruedResourceUsageByScheduleItemId.ToDictionaryWithCapacity(i => i.Key, i => (ResourceUsageSurrogate)i.Value));
        }

        public static implicit operator CashFlowScenarioResourceUsagePerActivity(CashFlowScenarioResourceUsagePerActivitySurrogate value)
        {
            return value == null ? null : new CashFlowScenarioResourceUsagePerActivity(
                value.ActivityId,
                value.CostResourceUsageByScheduleItemId.ToDictionaryWithCapacity(i => i.Key, i => (ResourceUsage)i.Value),
                value.AccruedResourceUsageByScheduleItemId.ToDictionaryWithCapacity(i => i.Key, i => (ResourceUsage)i.Value));
        }
    }
}
