/*
 * Marks a carbon profile check as referenced when any updatable resource in the project's resource
 * schedule has a carbon profile allocation to that profile. It adds a "Resource name." result for
 * each such resource. If the profile id is not among the project's carbon profiles, the check
 * returns with nothing recorded.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Checks.CarbonProfiles;
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfCarbonProfile.AreBeingReferenced
{
    public class EnsureThatCarbonProfilesAreNotBeingReferenced
        : CheckHandlerBase
        , ICarryOutChecks<AreBeingReferencedCheck>
    {
        private readonly ICarbonProfileRepository _carbonProfileRepository;
        private readonly IResourceScheduleRepository _resourceScheduleRepository;

        public EnsureThatCarbonProfilesAreNotBeingReferenced(
            ICarbonProfileRepository carbonProfileRepository
            , IResourceScheduleRepository resourceScheduleRepository
        )
        {
            _carbonProfileRepository = carbonProfileRepository;
            _resourceScheduleRepository = resourceScheduleRepository;
        }

        public void Check(AreBeingReferencedCheck check)
        {
            // The loop below compares allocations against the fetched profile's Id, so it only
            // runs for a profile that exists.
            if (!_carbonProfileRepository.GetForRead(check.ProjectId).TryGetValue(check.CarbonProfileId, out var carbonProfile))
            {
                return;
            }

            var resourceSchedule = _resourceScheduleRepository.GetForRead(check.ProjectId);
            var updatableResources = resourceSchedule.GetResourcesOfType<IUpdatableBaseResource>();

            foreach (var resource in updatableResources)
            {
                var allocations = resource.CarbonProfileAllocations;

                if (allocations.Any(item => item.CarbonProfileId == carbonProfile.Id))
                {
                    // The flag is only ever set to true here, so a value already true stays true.
                    // A resource with several allocations to the profile still adds only one
                    // result, because Any stops at the first match.
                    check.SetIsBeingReferenced(true);

                    check.CheckResults.Add($"Resource {resource.Name}.");
                }
            }
        }
    }
}
