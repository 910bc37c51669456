/*
 * Deletes carbon profiles from a project, unless the caller has not confirmed and some of them are
 * still referenced by resources. Delete first runs a reference check on each requested profile. If
 * any check finds references, it returns early with the rejection reasons. Otherwise it gathers
 * the affected allocations from the resource schedule and removes the profiles. It then returns
 * DTOs of the removed profiles, the aggregate's factors and those allocations.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Checks.CarbonProfiles;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Dtos.CarbonProfiles;
using Calretec.ExpertEstimation.WebServices.CarbonProfiles;

namespace Calretec.ExpertEstimation.Domain.Services.Deletion;

public sealed class CarbonProfileDeletionDomainService : DomainServiceThatWritesAggregates, ICarbonProfileDeletionDomainService
{
    private readonly ICarbonProfileRepository _carbonProfileRepository;
    private readonly IResourceScheduleRepository _resourceRepository;

    public CarbonProfileDeletionDomainService(IUnitOfWork unitOfWork, ICarbonProfileRepository carbonProfileRepository, IResourceScheduleRepository resourceRepository)
        : base(unitOfWork)
    {
        _carbonProfileRepository = carbonProfileRepository;
        _resourceRepository = resourceRepository;
    }

    public RemoveCarbonProfileResponse Delete(Guid projectId, Guid[] ids, bool confirmDeleteInUse)
    {

        // Loaded for write through the shared unit of work, because the same aggregate is changed
        // later by Delete.
        var carbonProfiles = _carbonProfileRepository.GetForWrite(projectId, UnitOfWork);

        var reasonsWhyDeleteWasRejected = new List<string>();
        // With confirmDeleteInUse set, the checks are skipped and the reason list stays empty, so
        // profiles are deleted even when in use.
        if (!confirmDeleteInUse)
        {
            foreach (var id in ids)
            {
                // Ids with no matching profile are skipped here and add no reason.
                if (carbonProfiles.ItemsById.TryGetValue(id, out var carbonProfile))
                {
                    var areBeingReferencedCheck = new AreBeingReferencedCheck(projectId, carbonProfile.Id, carbonProfile.Name);

                    DomainChecks.Check(areBeingReferencedCheck);
                    if (areBeingReferencedCheck.IsBeingReferenced)
                    {
                        // For example, a profile named Steel referenced by 3 resources adds " -
                        // 'Steel' is referenced by 3 resource(s)."
                        reasonsWhyDeleteWasRejected.Add($" - '{carbonProfile.Name}' is referenced by {areBeingReferencedCheck.CheckResults.Count} resource(s).");
                    }
                }
            }
        }

        // One referenced profile rejects the whole request: nothing is deleted and every returned
        // collection is empty.
        if (reasonsWhyDeleteWasRejected.Count > 0)
        {
            var response = new RemoveCarbonProfileResponse(
                Array.Empty<CarbonProfileDto>(),
                Array.Empty<CarbonFactorDto>(),
                new Dictionary<Guid, Calretec.ExpertEstimation.Interfaces.ICarbonProfileAllocation[]>())
            {
                ReasonsWhyDeleteWasRejected = reasonsWhyDeleteWasRejected
            };

            return response;
        }

        // The allocations are read before the profiles are removed from the aggregate.
        var allocations = _resourceRepository.GetForWrite(projectId, UnitOfWork).GetCarbonProfileAllocationsForCarbonProfiles(projectId, ids);

        var carbonProfileDtos = carbonProfiles.Delete(projectId, ids)
            .Select(CarbonProfileDto.Create)
            .ToArray();

        // Factors are read after Delete, so they reflect whatever the aggregate holds at that
        // point.
        var carbonFactorDtos = carbonProfiles
            .FactorsById
            .Values
            .Select(CarbonFactorDto.Create)
            .ToArray();

        return new RemoveCarbonProfileResponse(carbonProfileDtos, carbonFactorDtos, allocations);
    }
}
