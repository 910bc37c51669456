/*
 * Purges cached aggregates for projects that no subscriber is interested in. CleanUnused reads the
 * cached aggregate IDs from the server management service and asks the interest subscription
 * manager about each one. It purges those with no interest. Any exception ends the pass and makes
 * it return false, while a full pass returns true.
 */
using System;
using System.Linq;
using Serilog;
using Calretec.ExpertEstimation.Domain.Services;

namespace Calretec.ExpertEstimation.Infrastructure.Services
{
    /// <summary>
    /// Cleans the cache of stale and no longer required objects.
    /// </summary>
    public class CacheCleaner : ICacheCleaner
    {
        private readonly IInterestSubscriptionManager _interestSubscriptionManager;
        private readonly IServerManagementDomainService _serverManagementDomainService;

        public CacheCleaner(
            IServerManagementDomainService serverManagementDomainService,
            IInterestSubscriptionManager interestSubscriptionManager
        )
        {
            _interestSubscriptionManager = interestSubscriptionManager;
            _serverManagementDomainService = serverManagementDomainService;
        }

        public bool CleanUnused()
        {
            try
            {
                Log.Debug("[CC] - CleanUnused - Attempting to purge aggregates.");

                // ToArray reads all the IDs once, before any purge runs.
                Guid[] cachedAggregateIds = _serverManagementDomainService.GetCachedAggregateIds().ToArray();
                foreach (Guid aggregateId in cachedAggregateIds)
                {
                    // Aggregate IDs are checked as project IDs; with InterestSubscriptionManager,
                    // an ID that has no entry or an empty subscriber set counts as having no
                    // interest.
                    bool interestExists = _interestSubscriptionManager.DoesInterestExistForProject(aggregateId);

                    if (!interestExists)
                    {
                        Log.Verbose(
                            "[CC] - CleanUnused - Purging Aggregates with Id: {aggregateId}.",
                            aggregateId
                        );
                        _serverManagementDomainService.PurgeAggrgegatesWithId(aggregateId);
                    }
                }
            }
            catch (Exception e)
            {
                // Aggregates purged before the failure stay purged, and the remaining IDs are left
                // unchecked until the next pass.
                Log.Error(e, "[CC] - CleanUnused - An error occurred whilst purging aggregates.");
                return false;
            }
            Log.Debug("[CC] - CleanUnused - Cleaned Successfully.");
            return true;
        }
    }
}
