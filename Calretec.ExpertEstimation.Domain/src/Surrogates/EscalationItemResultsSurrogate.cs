/*
 * Converts escalation item results to and from a protobuf-net contract through implicit operators
 * that turn null into null. The domain Id is stored as ProjectId. ShardTypesById is rebuilt entry
 * by entry through the SerializableType conversions, and a null map on either side becomes an
 * empty dictionary. Version is a constructor argument when building the surrogate, but is assigned
 * after construction when rebuilding EscalationItemResults.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.EscalationAggregate;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Serialization;
using Calretec.ExpertEstimation.Serialization.Surrogates;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class EscalationItemResultsSurrogate
    {
        [ProtoMember(1)]
        public Guid ProjectId { get; }
        [ProtoMember(2)]
        public NullableDateTimeOffsetSurrogate LastCalculated { get; }
        [ProtoMember(3)]
        public Dictionary<Guid, SerializableTypeSurrogate> ShardTypesById { get; }
        [ProtoMember(4)]
        public Guid? CashFlowScenarioId { get; }
        [ProtoMember(5)]
        public int Version { get; }

        /// <summary>
        /// Gives ShardTypesById an empty dictionary, so the instance built without arguments has no
        /// null map.
        /// </summary>
        public EscalationItemResultsSurrogate()
        {
            ShardTypesById = new Dictionary<Guid, SerializableTypeSurrogate>();
        }

        /// <summary>
        /// The parameters do not follow the ProtoMember numbers: cashFlowScenarioId (tag 4) comes
        /// before shardTypesById (tag 3). Only the tags decide the stored layout.
        /// </summary>
        public EscalationItemResultsSurrogate(Guid projectId, NullableDateTimeOffsetSurrogate lastCalculated,  Guid? cashFlowScenarioId, Dictionary<Guid, SerializableTypeSurrogate> shardTypesById, int version)
        {
            ProjectId = projectId;
            LastCalculated = lastCalculated;
            CashFlowScenarioId = cashFlowScenarioId;
            ShardTypesById = shardTypesById;
            Version = version;            
        }

        public static implicit operator EscalationItemResultsSurrogate(EscalationItemResults value)
        {
            if (value != null)
            {
                return new EscalationItemResultsSurrogate(
                    value.Id,
                    value.LastCalculated,
                    value.CashFlowScenarioId,
                    value.ShardTypesById?.ToDictionaryWithCapacity(i => i.Key, i => (SerializableTypeSurrogate)i.Value) ?? new Dictionary<Guid, SerializableTypeSurrogate>(),
                    value.Version);
            }

            return null;
        }

        public static implicit operator EscalationItemResults(EscalationItemResultsSurrogate value)
        {
            if (value != null)
            {
                return new EscalationItemResults(
                    value.ProjectId,
                    value.LastCalculated,
                    value.CashFlowScenarioId,
                    value.ShardTypesById?.ToDictionaryWithCapacity(i => i.Key, i => (SerializableType)i.Value)
                        ?? new Dictionary<Guid, SerializableType>())
                {
                    // Without this assignment, the rebuilt results would keep whatever Version the
                    // domain constructor gives them instead of the stored one.
                    Version = value.Version
                };
            }

            return null;
        }    
    }
}
