/*
 * Caches the open project's carbon profiles and factors. Load clears the cache, queries the
 * service once, and fills both dictionaries and the grouping map under _cacheLock. The server
 * message handlers then patch the same dictionaries under that lock. Every reader takes the lock
 * and returns a copy or a snapshot array, but the profile and factor models inside are the live
 * cached instances. Messages naming a project apply only after Load has stored that id. Factors
 * must be cached before profiles are built, because each profile is populated from the factor
 * snapshot taken when it is added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CarbonFactors;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CarbonProfiles;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CarbonProfiles;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.Dtos.CarbonProfiles;
using Calretec.ExpertEstimation.Dtos.CarbonProfiles.Query;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Messages.CarbonFactors;
using Calretec.ExpertEstimation.WebServices.Messages.CarbonProfiles;
using Calretec.ExpertEstimation.WebServices.Messages.Resource;
using Serilog;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Providers
{
    /// <summary>
    /// Client cache of the open project's carbon profiles and carbon factors, loaded from the carbon
    /// profile query service and kept current from the server's profile and factor messages. Each
    /// profile's factor values are linked to the factor models, so every factor has a row in every
    /// profile. Factor changes are republished as CarbonFactorsUpdatedClientMessage.
    /// </summary>
    public class CarbonProfilesProvider : ICarbonProfilesProvider,
        IHandle<CarbonProfilesAddedMessage>,
        IHandle<CarbonProfilesDeletedMessage>,
        IHandle<CarbonProfilesFieldChangedMessage>,
        IHandle<CarbonFactorsUpdatedMessage>,
        IHandle<ResourceCarbonProfileAllocationsChangedMessage>
    {
        private readonly ICarbonProfileQueryService _carbonProfileQueryService;
        private readonly ICurrentProjectInformationProvider _currentProjectInformationProvider;
        private readonly IClientEventBroker _clientEventBroker;

        /// <summary>
        /// Guards the two dictionaries, the grouping map, the project id and FactorsLockId.
        /// IsLoaded is always assigned outside the lock, so its status message is published without
        /// holding it.
        /// </summary>
        private readonly object _cacheLock = new object();
        private readonly Dictionary<Guid, CarbonProfileDataModel> _profiles = new Dictionary<Guid, CarbonProfileDataModel>();
        private readonly Dictionary<Guid, CarbonFactorDataModel> _factors = new Dictionary<Guid, CarbonFactorDataModel>();
        /// <summary>
        /// Replaced with a new dictionary rather than mutated, on Clear, Load and each factor
        /// update. A copy handed out by FactorIdByGrouping therefore never changes afterwards.
        /// </summary>
        private Dictionary<string, Guid> _factorIdByGrouping = new Dictionary<string, Guid>();
        /// <summary>
        /// Stays Guid.Empty until a load succeeds; IsOtherProject compares every message's project
        /// id with it.
        /// </summary>
        private Guid _projectId;
        private bool _isLoaded;

        public CarbonProfilesProvider(ICarbonProfileQueryService carbonProfileQueryService,
            ICurrentProjectInformationProvider currentProjectInformationProvider,
            IClientEventBroker clientEventBroker)
        {
            _carbonProfileQueryService = carbonProfileQueryService;
            _currentProjectInformationProvider = currentProjectInformationProvider;
            _clientEventBroker = clientEventBroker;
        }

        /// <summary>
        /// Every assignment publishes a status message, even when the value does not change.
        /// </summary>
        public bool IsLoaded
        {
            get => _isLoaded;
            private set
            {
                _isLoaded = value;
                // The setter only ever reports Loaded or Initial; the Loading status is published
                // directly by Load.
                _clientEventBroker.PublishClientMessage(new CarbonProfilesProviderLoadingStatusChangedClientMessage(
                    _isLoaded ? ProviderLoadedStatus.Loaded : ProviderLoadedStatus.Initial));
            }
        }

        public Guid FactorsLockId { get; private set; }

        public IDictionary<string, Guid> FactorIdByGrouping
        {
            get
            {
                lock (_cacheLock)
                {
                    // Callers get a copy, so they can enumerate it while handlers replace the
                    // cached map.
                    return new Dictionary<string, Guid>(_factorIdByGrouping);
                }
            }
        }

        public void Clear()
        {
            lock (_cacheLock)
            {
                _profiles.Clear();
                _factors.Clear();
                _factorIdByGrouping = new Dictionary<string, Guid>();
                // Reset together with the data so nothing from the previous project survives into
                // the next load.
                FactorsLockId = Guid.Empty;
                _projectId = Guid.Empty;
            }

            // Published after the lock is released, so every Clear announces Initial.
            IsLoaded = false;
        }

        /// <summary>
        /// The query service reports its failures in the response rather than throwing; such a
        /// load is logged and leaves the provider empty and not loaded.
        /// </summary>
        public void Load(CancellationToken cancelToken)
        {
            // Load always starts from an empty cache, so a failed or cancelled load keeps nothing
            // from before. Subscribers see Initial (from Clear), then Loading, then Loaded or
            // Initial again.
            Clear();

            _clientEventBroker.PublishClientMessage(new CarbonProfilesProviderLoadingStatusChangedClientMessage(ProviderLoadedStatus.Loading));
            if (cancelToken.IsCancellationRequested)
            {
                IsLoaded = false;
                return;
            }

            // Read before the service call and stored only once the response has been accepted.
            var projectId = _currentProjectInformationProvider.ProjectId;
            var response = _carbonProfileQueryService.GetProfiles(new CarbonProfileRequest());

            if (!response.Success)
            {
                Log.Error("Carbon profiles could not be loaded: {Errors}", string.Join("; ", response.ErrorMessages.Select(m => m.ErrorMessage)));
                IsLoaded = false;
                return;
            }

            // A cancel that arrives during the query discards the response; nothing has been
            // written to the cache yet.
            if (cancelToken.IsCancellationRequested)
            {
                IsLoaded = false;
                return;
            }

            lock (_cacheLock)
            {
                _projectId = projectId;
                FactorsLockId = response.FactorsLockId;
                // A null map from the server becomes an empty one, so readers never see null.
                _factorIdByGrouping = new Dictionary<string, Guid>(response.FactorIdByGrouping ?? new Dictionary<string, Guid>());

                foreach (var factor in response.Factors ?? Array.Empty<CarbonFactorDto>())
                {
                    // The indexer is used, so a repeated factor id keeps the last dto.
                    _factors[factor.Id] = new CarbonFactorDataModel(factor);
                }

                // Factors are filled first, because AddProfiles populates each new profile from
                // the factors cached at that moment.
                AddProfiles(response.Profiles ?? Array.Empty<CarbonProfileDto>());
            }

            IsLoaded = true;
        }

        public bool TryGetProfile(Guid id, out CarbonProfileDataModel profile)
        {
            lock (_cacheLock)
            {
                return _profiles.TryGetValue(id, out profile);
            }
        }

        /// <summary>
        /// Profile names are unique ignoring case, as the server keeps them; a blank name is never
        /// available.
        /// </summary>
        public bool IsNameAvailable(Guid profileId, string newName)
        {
            if (string.IsNullOrWhiteSpace(newName))
            {
                return false;
            }

            lock (_cacheLock)
            {
                // The profile being renamed is excluded, so keeping its own name, or changing only
                // its case, counts as available. Both sides are trimmed: with a cached profile
                // named "Steel", " steel " is unavailable for any other profile.
                return !_profiles.Values.Any(p => p.Id != profileId &&
                                                  string.Equals(p.Name?.Trim(), newName.Trim(), StringComparison.CurrentCultureIgnoreCase));
            }
        }

        public IReadOnlyDictionary<string, CarbonProfileDataModel> GetCarbonProfilesByName()
        {
            lock (_cacheLock)
            {
                // Names that differ only in case share one key, so the profile enumerated last
                // wins. Names are not trimmed here, unlike in IsNameAvailable, and profiles with
                // null names are left out.
                var byName = new Dictionary<string, CarbonProfileDataModel>(StringComparer.CurrentCultureIgnoreCase);
                foreach (var profile in _profiles.Values.Where(p => p.Name != null))
                {
                    byName[profile.Name] = profile;
                }

                return byName;
            }
        }

        public IReadOnlyCollection<CarbonProfileDataModel> GetAllProfiles()
        {
            lock (_cacheLock)
            {
                return _profiles.Values.ToArray();
            }
        }

        public IReadOnlyCollection<CarbonProfileDataModel> GetProfilesById(Guid[] ids)
        {
            lock (_cacheLock)
            {
                // Unknown ids are dropped and repeats collapsed: for [a, a, x] with x not cached,
                // the result holds profile a once.
                return ids.Where(_profiles.ContainsKey).Distinct().Select(id => _profiles[id]).ToArray();
            }
        }

        public IReadOnlyCollection<CarbonFactorDataModel> GetAllFactors()
        {
            lock (_cacheLock)
            {
                return _factors.Values.ToArray();
            }
        }

        public IReadOnlyCollection<CarbonFactorDataModel> GetFactorsById(Guid[] ids)
        {
            lock (_cacheLock)
            {
                // Same filtering as GetProfilesById: unknown ids are skipped and repeats returned
                // once.
                return ids.Where(_factors.ContainsKey).Distinct().Select(id => _factors[id]).ToArray();
            }
        }

        /// <summary>
        /// Null when no factor has the id.
        /// </summary>
        public CarbonFactorDataModel GetFactorById(Guid id)
        {
            lock (_cacheLock)
            {
                return _factors.TryGetValue(id, out var factor) ? factor : null;
            }
        }

        public bool HasAtLeastOneProfile()
        {
            lock (_cacheLock)
            {
                return _profiles.Count > 0;
            }
        }

        #region Messages

        [HandleInBackground]
        public void Handle(CarbonProfilesAddedMessage message)
        {
            if (IsOtherProject(message.ProjectId))
            {
                return;
            }

            lock (_cacheLock)
            {
                // Profiles already cached are replaced by new instances built from the message.
                AddProfiles(message.Profiles ?? new List<CarbonProfileDto>());
            }
        }

        [HandleInBackground]
        public void Handle(CarbonProfilesDeletedMessage message)
        {
            if (IsOtherProject(message.ProjectId))
            {
                return;
            }

            lock (_cacheLock)
            {
                foreach (var id in message.ProfileIds ?? new List<Guid>())
                {
                    // Ids not cached are ignored, since Remove just returns false for them.
                    _profiles.Remove(id);
                }
            }
        }

        [HandleInBackground]
        public void Handle(CarbonProfilesFieldChangedMessage message)
        {
            if (IsOtherProject(message.ProjectId))
            {
                return;
            }

            lock (_cacheLock)
            {
                foreach (var change in message.ChangesById ?? new Dictionary<Guid, WebServices.CarbonProfiles.UpdateCarbonProfileFieldResponseDto>())
                {
                    // Changes to profiles not in the cache are skipped.
                    if (_profiles.TryGetValue(change.Key, out var profile))
                    {
                        profile.UpdateItemsDetails(change.Value);
                    }
                }
            }
        }

        /// <summary>
        /// The notice carries the project's whole factor list, which replaces the cached one: known
        /// factors are updated in place (so profiles and views keep their instances), new ones are
        /// added to every profile and removed ones are taken out of every profile.
        /// </summary>
        [HandleInBackground]
        public void Handle(CarbonFactorsUpdatedMessage message)
        {
            if (IsOtherProject(message.ProjectId))
            {
                return;
            }

            // Filled under the lock and published after it is released, so subscribers run without
            // holding _cacheLock.
            var added = new List<CarbonFactorDataModel>();
            var updated = new List<CarbonFactorDataModel>();
            var removed = new List<CarbonFactorDataModel>();
            bool groupingsChanged;

            lock (_cacheLock)
            {
                var factors = message.Factors ?? Array.Empty<CarbonFactorDto>();
                var newIds = new HashSet<Guid>(factors.Select(f => f.Id));
                groupingsChanged = false;

                foreach (var dto in factors)
                {
                    if (_factors.TryGetValue(dto.Id, out var factor))
                    {
                        var previousGrouping = factor.Grouping;
                        // UpdateFrom reports whether anything changed, and only changed factors
                        // are announced as updated. A grouping counts as changed only when its
                        // text differs ignoring case.
                        if (factor.UpdateFrom(dto))
                        {
                            updated.Add(factor);
                            groupingsChanged |= !string.Equals(previousGrouping, factor.Grouping, StringComparison.CurrentCultureIgnoreCase);
                        }
                    }
                    else
                    {
                        factor = new CarbonFactorDataModel(dto);
                        _factors.Add(factor.Id, factor);
                        added.Add(factor);
                    }
                }

                // ToArray fixes the set to remove before the loop changes _factors. Each removed
                // factor is also dropped from every profile's Factors, by factor id.
                foreach (var factor in _factors.Values.Where(f => !newIds.Contains(f.Id)).ToArray())
                {
                    _factors.Remove(factor.Id);
                    removed.Add(factor);
                    foreach (var profile in _profiles.Values)
                    {
                        profile.Factors.Remove(factor.Id);
                    }
                }

                var factorIdByGrouping = message.FactorIdByGrouping ?? new Dictionary<string, Guid>();
                // The grouping map counts as changed when the sizes differ or any key maps to
                // another id. With cached {A: f1} and incoming {A: f1, B: f2}, the counts 1 and 2
                // differ, so groupingsChanged is true even if no factor's grouping changed.
                groupingsChanged |= factorIdByGrouping.Count != _factorIdByGrouping.Count ||
                                    factorIdByGrouping.Any(g => !_factorIdByGrouping.TryGetValue(g.Key, out var id) || id != g.Value);
                _factorIdByGrouping = new Dictionary<string, Guid>(factorIdByGrouping);

                if (added.Count > 0)
                {
                    // Profiles are repopulated with the full factor list only when at least one
                    // factor was added.
                    var allFactors = _factors.Values.ToArray();
                    foreach (var profile in _profiles.Values)
                    {
                        profile.PopulateFactors(allFactors);
                    }
                }
            }

            // Published for every message of this project, even when all three lists are empty and
            // groupingsChanged is false.
            _clientEventBroker.PublishClientMessage(new CarbonFactorsUpdatedClientMessage(added, updated, removed, groupingsChanged));
        }

        /// <summary>
        /// Keeps each profile's set of resources allocated to it: a resource leaves the profiles of
        /// its previous allocations and joins those of its current ones.
        /// </summary>
        [HandleInBackground]
        public void Handle(ResourceCarbonProfileAllocationsChangedMessage message)
        {
            if (IsOtherProject(message.ProjectId))
            {
                return;
            }

            lock (_cacheLock)
            {
                // For each resource, previous allocations are removed before current ones are
                // appended. So a resource listed under profile P in both lists ends up still in P.
                foreach (var allocation in message.ResourceCarbonAllocations ?? new List<Dtos.Resources.ResourceCarbonAllocationDto>())
                {
                    foreach (var previous in allocation.PreviousCarbonAllocations ?? Array.Empty<Dtos.Resources.CarbonProfileAllocationDto>())
                    {
                        if (_profiles.TryGetValue(previous.CarbonProfileId, out var profile))
                        {
                            profile.RemoveResourceAllocation(allocation.ResourceId);
                        }
                    }

                    foreach (var current in allocation.CarbonAllocations ?? Array.Empty<Dtos.Resources.CarbonProfileAllocationDto>())
                    {
                        if (_profiles.TryGetValue(current.CarbonProfileId, out var profile))
                        {
                            profile.AppendResourceAllocation(allocation.ResourceId);
                        }
                    }
                }
            }
        }

        #endregion Messages

        /// <summary>
        /// The client also receives the messages of linked projects; their carbon data is not this
        /// project's. Messages naming no project count as this project's.
        /// </summary>
        private bool IsOtherProject(Guid projectId)
        {
            // Before any successful load _projectId is Guid.Empty. With an empty _projectId and a
            // message for project X, both conditions hold and the method returns true, so the
            // message is dropped.
            return projectId != Guid.Empty && projectId != _projectId;
        }

        /// <summary>
        /// Call under the cache lock. A profile already cached is replaced by the new copy.
        /// </summary>
        private void AddProfiles(IEnumerable<CarbonProfileDto> profiles)
        {
            // One factor snapshot serves every profile in the batch.
            var allFactors = _factors.Values.ToArray();
            foreach (var dto in profiles)
            {
                var profile = new CarbonProfileDataModel(dto);
                profile.PopulateFactors(allFactors);
                _profiles[profile.Id] = profile;
            }
        }
    }
}
