/*
 * Gives OverheadCostEstimateCalculationResultsAggregate a protobuf contract with the same shape as
 * the direct-cost surrogate: project id, shard types keyed by id, last-calculated time and
 * version. Converting out copies the aggregate's Id into ProjectId and builds a fresh map of
 * surrogate types. Converting back passes ProjectId, a rebuilt map of SerializableType values and
 * LastCalculated to the aggregate constructor, then sets Version. Null converts to null in both
 * directions.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.CalculationResultAggregates;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Serialization;
using Calretec.ExpertEstimation.Serialization.Surrogates;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    /// <summary>
    /// Tags 1 to 4 are the field numbers in stored data, so changing them breaks reading data
    /// already written.
    /// </summary>
    [ProtoContract]
    public class OverheadCostEstimateCalculationResultsAggregateSurrogate
    {
        /// <summary>
        /// Gives ShardTypesById an empty dictionary, so a message with no shard entries reads back
        /// with an empty map rather than null. The other members keep their defaults.
        /// </summary>
        public OverheadCostEstimateCalculationResultsAggregateSurrogate()
        {
            ShardTypesById = new Dictionary<Guid, SerializableTypeSurrogate>();
        }

        /// <summary>
        /// The dictionary argument is kept by reference rather than copied.
        /// </summary>
        public OverheadCostEstimateCalculationResultsAggregateSurrogate(Guid projectId, Dictionary<Guid, SerializableTypeSurrogate> shardTypesById, NullableDateTimeOffsetSurrogate lastCalculated, Int32 version)
        {
            ProjectId = projectId;
            ShardTypesById = shardTypesById;
            LastCalculated = lastCalculated;
            Version = version;
        }

        [ProtoMember(1)]
        public Guid ProjectId { get; }

        [ProtoMember(2)]
        public Dictionary<Guid, SerializableTypeSurrogate> ShardTypesById { get; }

        [ProtoMember(3)]
        public NullableDateTimeOffsetSurrogate LastCalculated { get; }

        [ProtoMember(4)]
        public int Version { get; }

        public static implicit operator OverheadCostEstimateCalculationResultsAggregateSurrogate(
            OverheadCostEstimateCalculationResultsAggregate value)
        {
            if (value != null)
            {
                return new OverheadCostEstimateCalculationResultsAggregateSurrogate(
                            value.Id,
                            value.ShardTypesById.ToDictionaryWithCapacity(i => i.Key, i => (SerializableTypeSurrogate)i.Value),
                            value.LastCalculated,
                            value.Version
                        );
            }

            return null;
        }

        /// <summary>
        /// The shard map is rebuilt with each surrogate value converted back to SerializableType
        /// under the same Guid key. Version is then assigned in the initializer, because the
        /// constructor does not take it.
        /// </summary>
        public static implicit operator OverheadCostEstimateCalculationResultsAggregate(OverheadCostEstimateCalculationResultsAggregateSurrogate value)
        {
            if (value != null)
            {
                return new OverheadCostEstimateCalculationResultsAggregate(
                            value.ProjectId,
                            value.ShardTypesById
                                .ToDictionaryWithCapacity(i => i.Key, i => (SerializableType)i.Value),
                            value.LastCalculated
                        )
                {
                    Version = value.Version
                };
            }

            return null;
        }
    }
}
