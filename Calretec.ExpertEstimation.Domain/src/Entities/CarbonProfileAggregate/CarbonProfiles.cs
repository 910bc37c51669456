/*
 * Keeps a project's carbon profiles together with the carbon factors they refer to and a registry
 * of factor groupings, each grouping mapped to a generated Guid. Profiles live in ItemsById as
 * shards, factors in a dictionary keyed by Id, and groupings are matched ignoring case under the
 * current culture. Adding, updating and deleting keep the three collections in step: removing a
 * factor strips its values from every concrete profile and drops its grouping once no factor uses
 * it. Public changes raise domain facts, while the constructors and the Import overloads fill the
 * collections without raising any.
 */
using ProtoBuf;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization.Formatters;
using Calretec.ExpertEstimation.Domain.Entities;
using Calretec.ExpertEstimation.Domain.Facts.CarbonProfiles;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Serialization;
using Serilog;

namespace Calretec.ExpertEstimation.Domain.Entities.CarbonProfileAggregate
{
    [ProtoContract(Surrogate = typeof(CarbonProfilesSurrogate))]
    public sealed class CarbonProfiles : OneToOneAggregateOfAProject, ICarbonProfiles
    {
        /// <summary>
        /// The dictionary itself compares keys exactly, so case-insensitive lookups go through
        /// FindGroupingKey; the stored spelling is the first one registered.
        /// </summary>
        private readonly Dictionary<string, Guid> _carbonFactorIdByGrouping = new Dictionary<string, Guid>();
        private readonly Dictionary<Guid, ICarbonFactor> _factorsByIdById = new Dictionary<Guid, ICarbonFactor>();

        private IDictionary<Guid, ICarbonProfile> _itemsById;

        public IDictionary<Guid, SerializableType> ShardTypesById { get; } =
            new Dictionary<Guid, SerializableType>();

        private CarbonProfiles() : base(Guid.NewGuid()) { }

        public CarbonProfiles(Guid projectId, Guid factorsLockId) : base(projectId)
        {
            FactorsLockId = factorsLockId;
        }

        /// <summary>
        /// A null array leaves the aggregate without profiles; a repeated profile Id makes AddShard
        /// throw.
        /// </summary>
        public CarbonProfiles(Guid projectId, Guid factorsLockId, CarbonProfile[] items) : this(projectId, factorsLockId)
        {
            if (items == null)
            {
                return;
            }

            foreach (var carbonProfile in items)
            {
                 ((IShardOwner) this).AddShard(carbonProfile);
            }
        }

        public CarbonProfiles(
            Guid projectId,
            IDictionary<Guid, SerializableType> shardTypesById,
            Dictionary<Guid, ICarbonFactor> factorsById,
            Dictionary<string, Guid> carbonFactorIdByGrouping,
            Guid factorsLockId,
            int version) : base(projectId)
        {
            Version = version;
            FactorsLockId = factorsLockId;
            // Both factor maps are taken as given and not copied, so the caller's dictionaries
            // become this aggregate's state.
            _factorsByIdById = factorsById;
            _carbonFactorIdByGrouping = carbonFactorIdByGrouping;

            // A null type map keeps the empty default instead of replacing it.
            if (shardTypesById == null)
            {
                return;
            }

            ShardTypesById = shardTypesById;
        }

        public bool TryGetValue(Guid id, out ICarbonProfile carbonProfile)
        {
            return ItemsById.TryGetValue(id, out carbonProfile);
        }

        public void ExecuteAfterLoad()
        {
        }

        IReadOnlyDictionary<Guid, IShard> IShardOwner.GetConcurrentDictionaryOfShardsById()
        {
            var newDictionary = new ConcurrentDictionary<Guid, IShard>(Environment.ProcessorCount, ItemsById.Count);
            foreach (var item in ItemsById)
            {
                newDictionary.TryAdd(item.Key, item.Value);
            }

            return newDictionary;
        }

        void IShardOwner.AddShard(IShard shard)
        {
            if (!(shard is ICarbonProfile carbonProfile))
            {
                throw new InvalidShardTypeException(shard.GetType().Name, nameof(ICarbonProfile));
            }

            ItemsById.Add(shard.Id, carbonProfile);
        }

        [ProtoIgnore]
        public IDictionary<Guid, ICarbonProfile> ItemsById => _itemsById ??=
            new Dictionary<Guid, ICarbonProfile>(ShardTypesById.Count);

        public IReadOnlyDictionary<Guid, ICarbonFactor> FactorsById => _factorsByIdById;
        public IReadOnlyDictionary<string, Guid> FactorIdByGrouping => _carbonFactorIdByGrouping;

        public IReadOnlyDictionary<string, ICarbonFactor> GetFactorsByName()
        {
            // Builds a fresh name lookup on every call, keyed ignoring case under the current
            // culture, from a snapshot of the factor values.
            return _factorsByIdById
                .Values
                .ToArray()
                .ToDictionaryWithCapacity(
                    item => item.Name,
                    item => item,
                    StringComparer.CurrentCultureIgnoreCase);
        }

        public Guid FactorsLockId { get; }

        public void AddFactors(Guid projectId, CarbonFactor[] factors)
        {
            if (factors == null)
            {
                throw new ArgumentNullException(nameof(factors));
            }

            // The grouping count before and after the add tells whether any new grouping was
            // registered; for example 2 groupings growing to 3 reports a grouping change.
            var initialCount = _carbonFactorIdByGrouping.Count;
            AddFactorsInternal(factors);
            DomainFacts.Raise(
                new CarbonFactorsUpdated(
                    projectId,
                    _factorsByIdById.Values.ToArray(),
                    _factorsByIdById.Count > 0,
                    _carbonFactorIdByGrouping,
                    initialCount != _carbonFactorIdByGrouping.Count));
        }

        public ICarbonProfile AddProfile(Guid projectId)
        {
            // Defaults to the name "New Profile" with empty text fields; CreateCarbonProfile may
            // still adjust the name if it is already taken.
            return AddProfile(projectId, "New Profile", string.Empty, string.Empty, string.Empty, string.Empty);
        }

        public ICarbonProfile AddProfile(Guid projectId, string name, string description, string unit, string category, string notes)
        {
            return CreateCarbonProfile(projectId, Guid.NewGuid(), name, description, unit, category, notes, Array.Empty<ICarbonProfileFactorValue>());
        }

        /// <summary>
        /// Unlike AddProfile, this keeps the caller's Id and factor values, so it throws through
        /// AddShard if that Id is still present.
        /// </summary>
        public ICarbonProfile ReAddProfile(Guid projectId, Guid carbonProfileId, string name, string description, string unit, string category, string notes, IReadOnlyCollection<ICarbonProfileFactorValue> factorValues)
        {
            return CreateCarbonProfile(projectId, carbonProfileId, name, description, unit, category, notes, factorValues);
        }
        private ICarbonProfile CreateCarbonProfile(Guid projectId, Guid id, string name, string description, string unit, string category, string notes, IReadOnlyCollection<ICarbonProfileFactorValue> factorValues)
        {
            // The requested name is passed through ToUniqueString with every existing profile
            // name, a case-insensitive comparison and the pattern " ({0})", and the result is the
            // stored name.
            var names = ItemsById.Values.Select(m => m.Name);
            var possibleUniqueName = name.ToUniqueString(names, StringComparison.CurrentCultureIgnoreCase, " ({0})");
            var carbonProfile = new CarbonProfile(id, possibleUniqueName, description, unit, category, notes, factorValues);
            ((IShardOwner) this).AddShard(carbonProfile);
            DomainFacts.Raise(new CarbonProfilesAdded(projectId, carbonProfile));
            return carbonProfile;
        }

        public ICarbonProfile[] Delete(Guid projectId, Guid[] ids)
        {
            var profilesDeleted = new List<ICarbonProfile>();

            foreach (var id in ids)
            {
                // Unknown Ids are skipped, and an Id repeated in the array is found only the first
                // time.
                if (!ItemsById.TryGetValue(id, out var profile))
                {
                    continue;
                }

                ItemsById.Remove(id);
                profilesDeleted.Add(profile);
            }

            // When nothing was removed, no fact is raised.
            if (profilesDeleted.Count == 0)
            {
                return Array.Empty<ICarbonProfile>();
            }

            // The fact also reports whether any profiles remain after the deletion.
            DomainFacts.Raise(new CarbonProfilesDeleted(projectId, profilesDeleted.ToArray(), ItemsById.Count > 0));
            return profilesDeleted.ToArray();
        }

        private bool RemoveFactor(Guid projectId, ICarbonFactor carbonFactor)
        {
            if (carbonFactor == null)
            {
                throw new ArgumentNullException(nameof(carbonFactor));
            }

            // The factor is removed before the grouping check, otherwise it would still count as a
            // user of its own grouping and the grouping would never be dropped.
            _factorsByIdById.Remove(carbonFactor.Id);
            RemoveFactorValuesFromProfiles(
                projectId,
                carbonFactor);
            return RemoveGroupingIfUnused(carbonFactor.Grouping);
        }

        private void RemoveFactorValuesFromProfiles(Guid projectId, ICarbonFactor carbonFactor)
        {
            if (carbonFactor == null)
            {
                throw new ArgumentNullException(nameof(carbonFactor));
            }

            foreach (var profile in ItemsById.Values)
            {
                // Only concrete CarbonProfile instances have their factor value removed; other
                // ICarbonProfile implementations are left as they are.
                if (profile is CarbonProfile carbonProfile)
                {
                    carbonProfile.RemoveFactorValue(projectId, carbonFactor.Id);
                }
            }
        }

        public void UpdateFactors(
            Guid projectId,
            CarbonFactor[] carbonFactors)
        {
            // The array is treated as the complete factor list: matching Ids are updated, new Ids
            // are added, and every factor not in it is removed along with its profile values.
            var keepers = new List<Guid>();
            var factorGroupingsChanged = false;
            foreach (var carbonFactor in carbonFactors)
            {
                if (_factorsByIdById.TryGetValue(carbonFactor.Id, out var existingCarbonFactor))
                {
                    // Read before Update, because Update overwrites the factor's grouping and the
                    // old value is needed to tidy the registry.
                    var existingGrouping = existingCarbonFactor.Grouping;
                    keepers.Add(existingCarbonFactor.Id);
                    ((CarbonFactor)existingCarbonFactor).Update(carbonFactor);
                    // A changed grouping, compared ignoring case, always marks groupings as
                    // changed, even when the new grouping is already registered.
                    if (!string.Equals(existingGrouping, carbonFactor.Grouping, StringComparison.CurrentCultureIgnoreCase))
                    {
                        // Runs after Update, so the factor now carries its new grouping and the
                        // old one is dropped only if no other factor still uses it.
                        RemoveGroupingIfUnused(existingGrouping);
                        AddCreateFactorGroupingIdIfNotExists(carbonFactor);
                        factorGroupingsChanged = true;
                    }
                }
                else
                {
                    _factorsByIdById.Add(carbonFactor.Id, carbonFactor);

                    keepers.Add(carbonFactor.Id);
                    factorGroupingsChanged |= AddCreateFactorGroupingIdIfNotExists(carbonFactor);
                }
            }

            // Example: with factors A ("Steel") and B ("Timber") and an input of just A unchanged,
            // B is removed, its values are stripped from profiles, "Timber" is dropped and a
            // grouping change is reported.
            var factorsToRemove = _factorsByIdById.Values.Where(item => !keepers.Contains(item.Id)).ToArray();
            foreach (var carbonFactor in factorsToRemove)
            {
                factorGroupingsChanged |= RemoveFactor(projectId, carbonFactor);
            }

            DomainFacts.Raise(
                new CarbonFactorsUpdated(
                    projectId,
                    _factorsByIdById.Values.ToArray(),
                    _factorsByIdById.Count > 0,
                    _carbonFactorIdByGrouping,
                    factorGroupingsChanged));
        }

        public void Import(CarbonFactor[] factors)
        {
            // Same as AddFactors but raises no fact; a factor Id already present makes
            // Dictionary.Add throw.
            AddFactorsInternal(factors);
        }

        public void Import(CarbonProfile[] profiles)
        {
            foreach (var profile in profiles)
            {
                // Adds directly to ItemsById, without the shard type check, name uniqueness or a
                // fact; a repeated Id throws.
                ItemsById.Add(profile.Id, profile);
            }
        }

        private bool RemoveGroupingIfUnused(string grouping)
        {
            // Blank groupings are never registered, so there is nothing to remove.
            if (string.IsNullOrWhiteSpace(grouping))
            {
                return false;
            }

            // True only when no remaining factor uses the grouping and its registry key, found by
            // its stored spelling or else by the given text, was removed.
            return !_factorsByIdById.Values.Any(item =>
                   string.Equals(item.Grouping, grouping, StringComparison.CurrentCultureIgnoreCase)) &&
                   _carbonFactorIdByGrouping.Remove(FindGroupingKey(grouping) ?? grouping);
        }

        private string FindGroupingKey(string grouping)
        {
            // Linear scan ignoring case; returns null when no key matches.
            return _carbonFactorIdByGrouping.Keys.FirstOrDefault(key =>
                string.Equals(key, grouping, StringComparison.CurrentCultureIgnoreCase));
        }

        private void AddFactorsInternal(CarbonFactor[] factors)
        {
            foreach (var carbonFactor in factors)
            {
                // Factors are added one by one, so if a repeated Id throws, the factors before it
                // stay added.
                _factorsByIdById.Add(carbonFactor.Id, carbonFactor);
                AddCreateFactorGroupingIdIfNotExists(carbonFactor);
            }
        }

        private bool AddCreateFactorGroupingIdIfNotExists(CarbonFactor factor)
        {
            // Only non-blank groupings not yet registered under any casing get a new Guid; the
            // return value says whether one was added.
            if (!string.IsNullOrWhiteSpace(factor.Grouping) &&
                FindGroupingKey(factor.Grouping) == null)
            {
                _carbonFactorIdByGrouping.Add(factor.Grouping, Guid.NewGuid());
                return true;
            }

            return false;
        }
    }
}
