/*
 * Shard owner for carbon profiles, together with carbon factors that can be read by id or fetched
 * as a map keyed by name.
 */
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Entities.CarbonProfileAggregate
{
    public interface ICarbonProfiles : IShardOwner<ICarbonProfile>
    {
        ICarbonProfile AddProfile(Guid projectId);
        /// <summary>
        /// Takes an existing profile id and every field, including factor values, whereas
        /// AddProfile takes only the project id.
        /// </summary>
        ICarbonProfile ReAddProfile(Guid projectId, Guid carbonProfileId, string name, string description, string unit, string category, string notes, IReadOnlyCollection<ICarbonProfileFactorValue> factorValues);
        IReadOnlyDictionary<Guid, ICarbonFactor> FactorsById { get; }
        Guid FactorsLockId { get; }
        void AddFactors(Guid projectId, CarbonFactor[] factors);
        IReadOnlyDictionary<string, ICarbonFactor> GetFactorsByName();
    }
}
