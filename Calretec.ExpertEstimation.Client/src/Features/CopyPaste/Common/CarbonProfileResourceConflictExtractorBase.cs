/*
 * Rewrites the carbon profile allocations on pasted resources so that they point at profile ids
 * valid in the target, and records in the shared decisions object which pasted profiles conflict
 * and which will be added as new. Process loads every stored profile, asks the injected extractor
 * to compare them with the pasted profiles, and walks each resource's allocations. Each allocation
 * goes to a conflict's new id, to a fresh id for a non-conflicting profile, or to a stored profile
 * matched by name or id. Otherwise it is dropped.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Client.Features.CopyPaste.CarbonProfiles;
using Calretec.ExpertEstimation.Client.Features.CopyPaste.ConflictResolutionDecisionsMapper;
using Calretec.ExpertEstimation.Dtos.CarbonProfiles;
using Calretec.ExpertEstimation.Dtos.CarbonProfiles.Query;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Serilog;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.Common;

/// <summary>
/// Derived classes supply ProcessOrder and call Process with their own clipboard data and decisions
/// object.
/// </summary>
public abstract class CarbonProfileResourceConflictExtractorBase
{
    private readonly IAllCarbonProfilesConflictExtractor _carbonProfileConflictExtractor;
    private readonly ICurrentProjectInformationProvider _currentProjectInformationProvider;
    private readonly ICarbonProfileQueryService _queryService;
    public abstract int ProcessOrder { get; }
    /// <summary>
    /// Fixed at false here, with no setter, so derived classes cannot change it.
    /// </summary>
    public bool ApplicableToSameProjectPastes { get; } = false;

    protected CarbonProfileResourceConflictExtractorBase(
        IAllCarbonProfilesConflictExtractor carbonProfileConflictExtractor,
        ICarbonProfileQueryService queryService,
        ICurrentProjectInformationProvider currentProjectInformationProvider)
    {
        _carbonProfileConflictExtractor = carbonProfileConflictExtractor;
        _queryService = queryService;
        _currentProjectInformationProvider = currentProjectInformationProvider;
    }

    /// <summary>
    /// Mutates both the resources' allocation arrays and the result dictionaries, so calling it
    /// again with the same result adds no duplicate entries.
    /// </summary>
    protected void Process(CarbonProfilesClipboardModel clipboardModelCarbonProfiles, IReadOnlyCollection<ResourceClipboardModel> resources, ConflictResolutionDecisions result)
    {
        // With no pasted profiles, neither resources nor result are touched.
        if (clipboardModelCarbonProfiles == null)
        {
            return;
        }

        // An empty request fetches stored profiles; the response is reused later for the name and
        // id fallback in MapProfileToExisting.
        var responseCarbonProfilesInDb = _queryService.GetProfiles(new CarbonProfileRequest());

        // Wrapped in the clipboard model under the current project id, so the extractor compares
        // like with like.
        var carbonProfilesInDb = CarbonProfilesClipboardModel.Create(_currentProjectInformationProvider.ProjectId, responseCarbonProfilesInDb.Profiles, responseCarbonProfilesInDb.Factors);

        var carbonProfileConflicts = _carbonProfileConflictExtractor.GetAllConflicts(clipboardModelCarbonProfiles.Profiles, carbonProfilesInDb.Profiles);

        // When the extractor reports neither conflicts nor non-conflicting profiles, allocations
        // are only re-pointed at stored profiles by name.
        if (carbonProfileConflicts.CarbonProfilesConflictCount == 0 && carbonProfileConflicts.NonConflictingCarbonProfiles.Count == 0)
        {
            RemapResourceCarbonProfileAllocations(resources, carbonProfilesInDb);
            return;
        }

        // Keyed by the pasted profile's id, so an allocation's CarbonProfileId finds its conflict
        // directly.
        var conflictedCarbonProfiles = carbonProfileConflicts.ConflictedCarbonProfiles.ToDictionaryWithCapacity(i => i.Key.Reference.Id);

        var nonConflictingCarbonProfilesIdMap = carbonProfileConflicts.NonConflictingCarbonProfiles
            .ToDictionaryWithCapacity(item => item.Value.Id);

        // One new Guid per non-conflicting profile, made before the loop: if two resources both
        // allocate profile A, both get the same new id G.
        var newCopiedProfilesIdMap = nonConflictingCarbonProfilesIdMap.ToDictionaryWithCapacity(item => item.Key, _ => Guid.NewGuid());

        foreach (var resource in resources)
        {
            // Null or empty allocation arrays are left unchanged.
            if (resource.CarbonProfileAllocations is not { Length: > 0 })
            {
                continue;
            }

            var mappedAllocations = new List<CarbonProfileAllocationClipboardModel>(resource.CarbonProfileAllocations.Length);

            foreach (var allocation in resource.CarbonProfileAllocations)
            {
                if (conflictedCarbonProfiles.TryGetValue(allocation.CarbonProfileId, out var conflicted))
                {
                    // An earlier resource, or an earlier call sharing this result, may already
                    // have recorded this conflict.
                    if (!result.ConflictedCarbonProfiles.ContainsKey(conflicted.Key))
                    {
                        result.ConflictedCarbonProfiles.Add(conflicted.Key, conflicted.Value);
                    }

                    mappedAllocations.Add(new CarbonProfileAllocationClipboardModel(conflicted.Key.NewId, allocation.CarbonProfileName, allocation.Multiplier));
                }
                else if (nonConflictingCarbonProfilesIdMap.TryGetValue(allocation.CarbonProfileId, out var nonConflicting))
                {
                    var remappedId = newCopiedProfilesIdMap[allocation.CarbonProfileId];
                    AddNonConflictingCarbonProfile(result.NonConflictingCarbonProfiles, nonConflicting, remappedId);

                    mappedAllocations.Add(new CarbonProfileAllocationClipboardModel(remappedId, allocation.CarbonProfileName, allocation.Multiplier));
                }
                else
                {
                    var mappedAllocation = MapProfileToExisting(responseCarbonProfilesInDb.Profiles, allocation);

                    if (mappedAllocation != null)
                    {
                        mappedAllocations.Add(mappedAllocation);
                    }
                }
            }

            // Allocations that could not be mapped are missing, so the new array can be shorter
            // than the old one.
            resource.CarbonProfileAllocations = mappedAllocations.ToArray();
        }
    }

    private static CarbonProfileAllocationClipboardModel MapProfileToExisting(CarbonProfileDto[] profiles,
        CarbonProfileAllocationClipboardModel allocation)
    {
        // A name match, ignoring case under the current culture, wins over an id match. The first
        // matching profile is used.
        var profile = profiles.FirstOrDefault(item => string.Equals(item.Name, allocation.CarbonProfileName, StringComparison.CurrentCultureIgnoreCase));

        if (profile != null)
        {
            return new CarbonProfileAllocationClipboardModel(profile.Id, profile.Name, allocation.Multiplier);
        }

        // With no name match but an existing id, the allocation is kept exactly as pasted, name
        // included.
        var existingById = profiles.FirstOrDefault(item => item.Id == allocation.CarbonProfileId);
        if (existingById != null)
        {
            return allocation;
        }

        // The caller skips the null, so the allocation is dropped after this log entry.
        Log.Error("Unable to map carbon profile allocation for profile {profile}", allocation.CarbonProfileName);

        return null;
    }

    private static void RemapResourceCarbonProfileAllocations(IReadOnlyCollection<ResourceClipboardModel> resources, CarbonProfilesClipboardModel existingCarbonProfiles)
    {
        // Profiles are looked up by name ignoring case, and their stored ids replace the pasted
        // ones.
        var nameToIdMap = existingCarbonProfiles.Profiles.ToDictionaryWithCapacity(item => item.Name, item => item.Id, StringComparer.CurrentCultureIgnoreCase);

        foreach (var resource in resources)
        {
            if (resource.CarbonProfileAllocations is not { Length: > 0 })
            {
                continue;
            }

            var mappedAllocations = new List<CarbonProfileAllocationClipboardModel>(resource.CarbonProfileAllocations.Length);

            foreach (var allocation in resource.CarbonProfileAllocations)
            {
                // Unlike MapProfileToExisting, an allocation with no name match is dropped without
                // a log entry or id fallback.
                if (nameToIdMap.TryGetValue(allocation.CarbonProfileName, out var id))
                {
                    mappedAllocations.Add(new CarbonProfileAllocationClipboardModel(id, allocation.CarbonProfileName, allocation.Multiplier));
                }
            }

            resource.CarbonProfileAllocations = mappedAllocations.ToArray();
        }
    }

    private static void AddNonConflictingCarbonProfile(
        Dictionary<string, CarbonProfileClipboardModel> nonConflictingCarbonProfiles,
        KeyValuePair<string, CarbonProfileClipboardModel> nonConflictingKvp,
        Guid remappedId)
    {
        // The first entry recorded for a key is kept, so its id is set only once.
        if (nonConflictingCarbonProfiles.ContainsKey(nonConflictingKvp.Key))
        {
            return;
        }

        var newClone = nonConflictingKvp.Value;
        // The id is set on the value that is stored, so the result holds it under the remapped id
        // the allocations now use.
        newClone.SetId(remappedId);

        nonConflictingCarbonProfiles.Add(nonConflictingKvp.Key, newClone);
    }
}
