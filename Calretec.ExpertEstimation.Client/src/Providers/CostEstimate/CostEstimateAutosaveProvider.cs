/*
 * Caches the open project's autosaves in a map keyed by cost estimate id, swapped as a whole under
 * a lock so that readers get snapshots. Load clears the map and reads the autosaves from the
 * autosave repository for the current project id. The update message triggers a fresh read, but
 * only once a load has completed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostEstimate;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostEstimate;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Repositories;

namespace Calretec.ExpertEstimation.Client.Providers.CostEstimate
{
    /// <summary>
    /// The open project's autosaved cost estimates, read from the local autosave store (one stored
    /// record per cost estimate, keyed by its id) and read again whenever an autosave is written.
    /// </summary>
    public class CostEstimateAutosaveProvider : ICostEstimateAutosaveProvider,
        IHandle<CostEstimateAutosavesUpdatedClientMessage>
    {
        private readonly ICostEstimateAutosaveRepository _autosaveRepository;
        private readonly ICurrentProjectInformationProvider _currentProjectInformationProvider;
        private readonly object _autosavesLock = new object();
        private Dictionary<Guid, CostEstimateAutosaveStorageModel> _autosavesByCostEstimateId = new Dictionary<Guid, CostEstimateAutosaveStorageModel>();

        public CostEstimateAutosaveProvider(ICostEstimateAutosaveRepository autosaveRepository,
            ICurrentProjectInformationProvider currentProjectInformationProvider)
        {
            _autosaveRepository = autosaveRepository;
            _currentProjectInformationProvider = currentProjectInformationProvider;
        }

        public bool IsLoaded { get; private set; }

        public IEnumerable<CostEstimateAutosaveStorageModel> Autosaves
        {
            get
            {
                lock (_autosavesLock)
                {
                    return _autosavesByCostEstimateId.Values.ToArray();
                }
            }
        }

        /// <summary>
        /// Null when the cost estimate has no stored record with autosave entries.
        /// </summary>
        public CostEstimateAutosaveStorageModel? GetAutosavesForCostEstimate(Guid costEstimateId)
        {
            lock (_autosavesLock)
            {
                return _autosavesByCostEstimateId.TryGetValue(costEstimateId, out var autosaves) ? autosaves : null;
            }
        }

        public void Clear()
        {
            lock (_autosavesLock)
            {
                _autosavesByCostEstimateId = new Dictionary<Guid, CostEstimateAutosaveStorageModel>();
            }

            IsLoaded = false;
        }

        public void Load(CancellationToken cancelToken)
        {
            // Clearing first means a load cancelled before the read leaves the provider empty,
            // with IsLoaded false.
            Clear();
            if (cancelToken.IsCancellationRequested)
                return;

            ReadAutosaves();
            IsLoaded = true;
        }

        /// <summary>
        /// Records holding no autosave are left out.
        /// </summary>
        private void ReadAutosaves()
        {
            // Several records with the same id collapse to the one with the latest LastChanged: of
            // two records with LastChanged values t1 earlier than t2, the t2 record is kept.
            var autosaves = _autosaveRepository.GetAllFromProject(_currentProjectInformationProvider.ProjectId)
                .Where(a => a.CostEstimateAutosaves != null && a.CostEstimateAutosaves.Length > 0)
                .GroupBy(a => a.Id)
                .ToDictionary(g => g.Key, g => g.OrderByDescending(a => a.LastChanged).First());

            // The new map replaces the old reference, so an array taken from Autosaves earlier is
            // unaffected.
            lock (_autosavesLock)
            {
                _autosavesByCostEstimateId = autosaves;
            }
        }

        public void Handle(CostEstimateAutosavesUpdatedClientMessage message)
        {
            // Before Load or after Clear the message is ignored, so it cannot fill the cache for a
            // project that has not been loaded.
            if (IsLoaded)
                ReadAutosaves();
        }
    }
}
