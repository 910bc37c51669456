/*
 * Carries one resource type's daily values for a schedule item across protobuf serialization, as
 * two maps from resource id to amount, for resource value and for cost value. Going to the
 * surrogate, both maps are cast to the concrete Dictionary type; coming back, the surrogate's
 * dictionaries are handed straight to the entity constructor. Null converts to null.
 */
using Calretec.ExpertEstimation.Domain.Entities.CodeFlowResultsAggregate;
using Calretec.ExpertEstimation.Enums;
using ProtoBuf;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class CodeFlowScheduleItemResourceTypeDailyResultSurrogate
    {
        /// <summary>
        /// ResourceType is the only scalar member; its enum value is written under tag 1.
        /// </summary>
        [ProtoMember(1)] public ResourceType ResourceType { get; }
        [ProtoMember(2)] public Dictionary<Guid, decimal> ResourceValueByResourceId { get; }
        /// <summary>
        /// Keyed by resource id like ResourceValueByResourceId, but nothing here requires the two
        /// maps to hold the same keys.
        /// </summary>
        [ProtoMember(3)] public Dictionary<Guid, decimal> CostResourceValueByResourceId { get; }

        /// <summary>
        /// Starts both maps empty and non-null; ResourceType stays the enum's zero value.
        /// </summary>
        public CodeFlowScheduleItemResourceTypeDailyResultSurrogate()
        {
            ResourceValueByResourceId = new Dictionary<Guid, decimal>();
            CostResourceValueByResourceId = new Dictionary<Guid, decimal>();
        }

        /// <summary>
        /// Stores both dictionary references as passed, so the surrogate reads the same objects the
        /// caller gave it.
        /// </summary>
        public CodeFlowScheduleItemResourceTypeDailyResultSurrogate(
            ResourceType resourceType, Dictionary<Guid, decimal> resourceValueByResourceId,
            Dictionary<Guid, decimal> costResourceValueByResourceId
        )
        {
            ResourceType = resourceType;
            ResourceValueByResourceId = resourceValueByResourceId;
            CostResourceValueByResourceId = costResourceValueByResourceId;
        }

        /// <summary>
        /// Both casts succeed only when the object behind each map is a Dictionary&lt;Guid,
        /// decimal&gt;; any other implementation throws InvalidCastException.
        /// </summary>
        public static implicit operator CodeFlowScheduleItemResourceTypeDailyResultSurrogate(
            CodeFlowScheduleItemResourceTypeDailyResult value
        )
        {
            if (value is null) { return null; }

            return new CodeFlowScheduleItemResourceTypeDailyResultSurrogate(
                                                                             value.ResourceType,
                                                                             (Dictionary<Guid, decimal>)value.ResourceValueByResourceId,
                                                                             (Dictionary<Guid, decimal>)value
                                                                                .CostResourceValueByResourceId);
        }

        /// <summary>
        /// The surrogate's dictionaries go to the entity constructor unchanged, in the same order:
        /// resource values before cost values.
        /// </summary>
        public static implicit operator CodeFlowScheduleItemResourceTypeDailyResult(
            CodeFlowScheduleItemResourceTypeDailyResultSurrogate value
        )
        {
            if (value is null) { return null; }

            return new CodeFlowScheduleItemResourceTypeDailyResult(
                                                                    value.ResourceType,
                                                                    value.ResourceValueByResourceId,
                                                                    value
                                                                       .CostResourceValueByResourceId);
        }
    }
}
