/*
 * Converts a project's set of carbon profiles to and from a protobuf-serialisable form. The
 * surrogate holds the project id, shard types by id, the carbon factors, a map from grouping name
 * to factor id, a factor lock id and a version number. On the way out, shard types and factors are
 * converted to their surrogates. On the way back, they are rebuilt into dictionaries, and the
 * grouping map gets a case-insensitive comparer. Null converts to null in both directions.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.CarbonProfileAggregate;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Serialization;
using Calretec.ExpertEstimation.Serialization.Surrogates;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class CarbonProfilesSurrogate
    {
        [ProtoMember(1)]
        public Guid ProjectId { get; }
        [ProtoMember(2)]
        public IDictionary<Guid, SerializableTypeSurrogate> ShardTypesById { get; }
        /// <summary>
        /// Protobuf identifies fields by these tag numbers, not by declaration order. Factors is
        /// tag 4 even though it is declared before Version, which is tag 3. Changing a tag stops
        /// previously written data from reading into the right property.
        /// </summary>
        [ProtoMember(4)]
        public CarbonFactorSurrogate[] Factors { get; } = Array.Empty<CarbonFactorSurrogate>();

        [ProtoMember(3)]
        public int Version { get; }


        [ProtoMember(5)]
        public Guid FactorsLockId { get; }

        [ProtoMember(6)]
        public IDictionary<string, Guid> FactorIdByGroup { get; }

        // required for serialisation
        public CarbonProfilesSurrogate()
        {
            // Both maps start empty so that the conversion back to CarbonProfiles can enumerate
            // them when no entries were set.
            this.ShardTypesById = new Dictionary<Guid, SerializableTypeSurrogate>();
            FactorIdByGroup = new Dictionary<string, Guid>();


        }

        public CarbonProfilesSurrogate(
            Guid projectId, 
            IDictionary<Guid, SerializableTypeSurrogate> shardTypesById,
            CarbonFactorSurrogate[] factors,
            IDictionary<string, Guid> factorIdByGroup,
            Guid factorsLockId,
            int version)
        {
            this.ProjectId = projectId;
            this.ShardTypesById = shardTypesById;
            this.Version = version;
            this.FactorsLockId = factorsLockId;
            this.Factors = factors;
            this.FactorIdByGroup = factorIdByGroup;
        }

        public static implicit operator CarbonProfilesSurrogate(CarbonProfiles value)
        {
            if (value is null)
            {
                return null;
            }

            var shardTypes = value.ShardTypesById.ToDictionaryWithCapacity(
                kvp => kvp.Key,
                kvp => (SerializableTypeSurrogate)kvp.Value
            );

            // Each factor goes through CarbonFactorSurrogate.Create, and only the values of
            // FactorsById are kept. The keys are rebuilt from each factor's Id on the way back.
            var factors = value.FactorsById.Values.Select(CarbonFactorSurrogate.Create).ToArray();

            // The grouping map is cast rather than rebuilt, so its runtime type must convert to
            // Dictionary<string, Guid>.
            var factorIdByGroup = (Dictionary<string, Guid>)value.FactorIdByGrouping;

            return new CarbonProfilesSurrogate(value.Id, shardTypes, factors, factorIdByGroup, value.FactorsLockId, value.Version);
        }
        
        public static implicit operator CarbonProfiles(CarbonProfilesSurrogate value)
        {
            if (value is null)
            {
                return null;
            }

            var shardTypes = value.ShardTypesById.ToDictionaryWithCapacity(
                kvp => kvp.Key,
                (kvp) => (SerializableType)kvp.Value
            );

            var factors = value.Factors.ToDictionaryWithCapacity(
                item => item.Id,
                item => item.CreateInstance()
            );

            // The rebuilt map compares group names ignoring case under the current culture. A
            // lookup for "steel" therefore finds an entry stored as "Steel", and two names that
            // differ only in case count as the same key.
            var factorIdByGroup = value.FactorIdByGroup.ToDictionaryWithCapacity(
                item => item.Key,
                item => item.Value,
                StringComparer.CurrentCultureIgnoreCase
            );

            return new CarbonProfiles(value.ProjectId, shardTypes, factors, factorIdByGroup, value.FactorsLockId, value.Version);
        }
    }
}
