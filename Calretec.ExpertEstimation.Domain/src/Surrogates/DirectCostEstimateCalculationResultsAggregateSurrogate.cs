/*
 * Holds the protobuf form of a DirectCostEstimateCalculationResultsAggregate: a project id, a map
 * from shard id to serializable type, a last-calculated timestamp and a version. Implicit
 * operators convert it in both directions. The aggregate's Id becomes ProjectId and is passed back
 * as the first constructor argument. The map values are converted between SerializableType and
 * SerializableTypeSurrogate, and null converts to null.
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
    /// The ProtoMember tags 1 to 4 identify fields in stored data and must stay fixed for earlier
    /// data to read back.
    /// </summary>
    [ProtoContract]
    public class DirectCostEstimateCalculationResultsAggregateSurrogate
    {
        /// <summary>
        /// Only ShardTypesById is set here, as an empty dictionary. ProjectId, LastCalculated and
        /// Version keep their default values.
        /// </summary>
        public DirectCostEstimateCalculationResultsAggregateSurrogate()
        {
            ShardTypesById = new Dictionary<Guid, SerializableTypeSurrogate>();
        }

        public DirectCostEstimateCalculationResultsAggregateSurrogate(Guid projectId, Dictionary<Guid, SerializableTypeSurrogate> shardTypesById, NullableDateTimeOffsetSurrogate lastCalculated, Int32 version)
        {
            ProjectId = projectId;
            ShardTypesById = shardTypesById;
            LastCalculated = lastCalculated;
            Version = version;
        }

        /// <summary>
        /// These properties have no setter, so in the code here they are assigned only by the
        /// constructors.
        /// </summary>
        [ProtoMember(1)]
        public Guid ProjectId { get; }

        [ProtoMember(2)]
        public Dictionary<Guid, SerializableTypeSurrogate> ShardTypesById { get; }

        [ProtoMember(3)]
        public NullableDateTimeOffsetSurrogate LastCalculated { get; }

        [ProtoMember(4)]
        public int Version { get; }

        /// <summary>
        /// A new dictionary is built, so the surrogate does not share the aggregate's map. Its keys
        /// are copied, and each value is converted to its surrogate.
        /// </summary>
        public static implicit operator DirectCostEstimateCalculationResultsAggregateSurrogate(
            DirectCostEstimateCalculationResultsAggregate value)
        {
            if (value != null)
            {
                return new DirectCostEstimateCalculationResultsAggregateSurrogate(
                            value.Id,
                            value.ShardTypesById.ToDictionaryWithCapacity(i => i.Key, i => (SerializableTypeSurrogate)i.Value),
                            value.LastCalculated,
                            value.Version
                        );
            }

            return null;
        }

        /// <summary>
        /// Version is not a constructor argument of the aggregate, so it is assigned in the
        /// initializer after construction.
        /// </summary>
        public static implicit operator DirectCostEstimateCalculationResultsAggregate(DirectCostEstimateCalculationResultsAggregateSurrogate value)
        {
            if (value != null)
            {
                return new DirectCostEstimateCalculationResultsAggregate(
                            value.ProjectId,
                            value.ShardTypesById.ToDictionaryWithCapacity(i => i.Key, i => (SerializableType)i.Value),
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
