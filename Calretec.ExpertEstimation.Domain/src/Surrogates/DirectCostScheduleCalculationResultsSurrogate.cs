/*
 * Serializes the stored results of a direct cost schedule calculation with protobuf-net: totals,
 * resource and matrix item usage, carbon factor totals, the last calculation time and a map from
 * shard id to shard type. Converting either way hands nested values to their surrogate conversions
 * and rebuilds the shard map with each type converted, while the decimal totals and the carbon
 * dictionary pass through. The domain entity's Id becomes ProjectId and goes back as the first
 * argument of the domain results.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Serialization;
using Calretec.ExpertEstimation.Serialization.Surrogates;
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class DirectCostScheduleCalculationResultsSurrogate
    {
        [ProtoMember(1)]
        public Guid ProjectId { get; }

        [ProtoMember(2)]
        public decimal ProvisionalSumTotal { get; }

        [ProtoMember(3)]
        public decimal Total { get; }
        
        [ProtoMember(4)]
        public decimal HiddenTotal { get; }

        [ProtoMember(5)]
        public ResourceUsageSurrogate ResourceUsage { get; }

        [ProtoMember(6)]
        public MatrixItemUsageSurrogate MatrixItemUsage { get; }

        /// <summary>
        /// Tag 11 sits out of numeric order here; the tag, not the declaration position, identifies
        /// the field. The initializer gives instances made without arguments an empty dictionary,
        /// which the parameterized constructor replaces.
        /// </summary>
        [ProtoMember(11)]
        public Dictionary<Guid, decimal> CarbonFactorTotals { get; } = new();

        [ProtoMember(7)]
        public NullableDateTimeOffsetSurrogate LastCalculated { get; }

        [ProtoMember(8)]
        public IDictionary<Guid, SerializableTypeSurrogate> ShardTypesById { get; }

        [ProtoMember(9)]
        public int Version { get; }

        /// <summary>
        /// Tag 10, though the constructor takes anticipatedTotal fifth, right after hiddenTotal;
        /// callers must follow parameter order, not tag order.
        /// </summary>
        [ProtoMember(10)]
        public decimal AnticipatedTotal { get; }

        public DirectCostScheduleCalculationResultsSurrogate()
        {
            // Empty shard map so the back conversion has a dictionary to copy.
            ShardTypesById =  new Dictionary<Guid, SerializableTypeSurrogate>();
        }
        
        public DirectCostScheduleCalculationResultsSurrogate(Guid projectId, decimal provisionalSumTotal, decimal total, decimal hiddenTotal, decimal anticipatedTotal, ResourceUsageSurrogate resourceUsage, MatrixItemUsageSurrogate matrixItemUsage, Dictionary<Guid, decimal> carbonFactorTotals, NullableDateTimeOffsetSurrogate lastCalculated, IDictionary<Guid, SerializableTypeSurrogate> shardTypesById, int version)
        {
            ProjectId = projectId;
            ProvisionalSumTotal = provisionalSumTotal;
            Total = total;
            HiddenTotal = hiddenTotal;
            AnticipatedTotal = anticipatedTotal;
            ResourceUsage = resourceUsage;
            MatrixItemUsage = matrixItemUsage;
            CarbonFactorTotals = carbonFactorTotals;
            LastCalculated = lastCalculated;
            ShardTypesById = shardTypesById;
            Version = version;
        }
        
        public static implicit operator DirectCostScheduleCalculationResultsSurrogate(DirectCostScheduleCalculationResults value)
        {
            if (value == null)
                return null;

            // The carbon totals are cast to Dictionary<Guid, decimal>, which throws if the domain
            // object holds another dictionary type. The shard map is copied into a new dictionary
            // keyed by the same ids, with each value converted to its surrogate.
            return new DirectCostScheduleCalculationResultsSurrogate(value.Id, value.ProvisionalSumTotal, value.Total, value.HiddenTotal,
                value.AnticipatedTotal, value.ResourceUsage, value.MatrixItemUsage,
                (Dictionary<Guid, decimal>) value.CarbonFactorTotals, value.LastCalculated, value.ShardTypesById.ToDictionaryWithCapacity(i => i.Key, i => (SerializableTypeSurrogate) i.Value), value.Version);
        }

        public static implicit operator DirectCostScheduleCalculationResults(DirectCostScheduleCalculationResultsSurrogate value)
        {
            if (value == null)
                return null;

            // Version is not a constructor argument of the domain results, so it is set by an
            // object initializer after construction; without it the stored version would not carry
            // over.
            return new DirectCostScheduleCalculationResults(value.ProjectId, value.ProvisionalSumTotal, value.Total, value.HiddenTotal, value.AnticipatedTotal, value.ResourceUsage, value.MatrixItemUsage,
                value.CarbonFactorTotals, value.LastCalculated, value.ShardTypesById.ToDictionaryWithCapacity(i => i.Key, i => (SerializableType) i.Value)){Version = value.Version};
        }
    }
}
