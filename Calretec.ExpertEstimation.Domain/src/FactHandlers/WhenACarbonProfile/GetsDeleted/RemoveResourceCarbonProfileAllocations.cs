/*
 * Removes allocations that point to deleted carbon profiles from a project's updatable resources.
 * It then schedules a resource recalculation for the resources it changed. Resources are loaded
 * for write through the unit of work, and each allocation array is filtered against the deleted
 * ids. Only resources that lost at least one allocation are updated and recalculated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Domain.Facts.CarbonProfiles;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenACarbonProfile.GetsDeleted;

public sealed class RemoveResourceCarbonProfileAllocations : EventHandlerBase, IHandle<CarbonProfilesDeleted>
{
    private readonly IResourceScheduleRepository _resourceRepository;

    public RemoveResourceCarbonProfileAllocations(IResourceScheduleRepository resourceRepository, IUnitOfWork unitOfWork) : base(unitOfWork)
    {
        _resourceRepository = resourceRepository;
    }

    public void Handle(CarbonProfilesDeleted fact)
    {
        var resources = _resourceRepository.GetForWrite(fact.ProjectId, UnitOfWork).GetResourcesOfType<IUpdatableBaseResource>();
        var profileIds = fact.Profiles.Select(item => item.Id).ToArray();
        var changed = new List<Guid>();
        foreach (var resource in resources)
        {
            // A null or empty allocation array has nothing to remove, so the resource is skipped.
            if (resource.CarbonProfileAllocations == null || resource.CarbonProfileAllocations.Length == 0)
            {
                continue;
            }

            var allocations = resource.CarbonProfileAllocations.ToList();
            // RemoveAll returns the number removed. For example, allocations to profiles A, B and
            // C with A and C deleted leave [B] and a count of 2. A resource with a count of 0 is
            // left untouched.
            var count = allocations.RemoveAll(item => profileIds.Contains(item.CarbonProfileId));
            if (count > 0)
            {
                resource.UpdateCarbonProfileAllocations(fact.ProjectId, allocations.ToArray());
                changed.Add(resource.Id);
            }
        }

        if (changed.Count > 0)
        {
            // Nothing is scheduled when no resource changed, for example when the deleted profiles
            // were never allocated.
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.Resources, changed.ToArray(), false);
        }
    }
}
