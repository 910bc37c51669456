/*
 * Wraps a carbon profile and its multiplier for display in a resource's allocation list, and
 * builds such lists from selected resources. SameOrDefault returns the allocations shared by every
 * selected resource and returns nothing when the resources differ. CreateItems resolves each
 * allocation's profile id through the provider and drops ids the provider cannot find.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;

namespace Calretec.ExpertEstimation.Client.ViewModels.Resources;

public sealed class ResourceCarbonProfileAllocationItemModel : PropertyChangedBaseEx
{
    private readonly ClientInfrastructure.Models.CarbonProfiles.CarbonProfileDataModel _carbonProfile;

    public ResourceCarbonProfileAllocationItemModel(
        ClientInfrastructure.Models.CarbonProfiles.CarbonProfileDataModel carbonProfile,
        decimal? multiplier)
    {
        _carbonProfile = carbonProfile;
        // A missing multiplier is stored as 1, so Multiplier is never null once constructed even
        // though its type allows it.
        Multiplier = multiplier ?? 1M;
    }

    public Guid CarbonProfileId => _carbonProfile.Id;

    public string CarbonProfileName => _carbonProfile.Name;

    public decimal? Multiplier { get; }

    public ResourceCarbonProfileAllocationItemModel Clone()
    {
        // The copy shares the same profile data object and multiplier value.
        return new ResourceCarbonProfileAllocationItemModel(_carbonProfile, Multiplier);
    }

    public static IReadOnlyCollection<ResourceCarbonProfileAllocationItemModel> SameOrDefault(
        ICarbonProfilesProvider carbonProfilesProvider,
        IReadOnlyCollection<ResourceItemViewModel> items)
    {
        if (items.Count == 0)
        {
            return Array.Empty<ResourceCarbonProfileAllocationItemModel>();
        }

        if (items.Count == 1)
        {
            // With a single selection there is nothing to compare, so its own allocations are
            // shown directly.
            var allocations = items.First().ResourceModel?.CarbonProfileAllocations;
            return CreateItems(carbonProfilesProvider, allocations).ToArray();
        }

        var firstModel = items.First().ResourceModel.CarbonProfileAllocations;

        // Each later resource is compared against the first. For example, if three resources are
        // selected and the second has a different multiplier, the loop returns an empty list
        // before it reaches the third.
        foreach (var item in items.Skip(1).ToArray())
        {
            var allocations = item.ResourceModel.CarbonProfileAllocations;

            if (!ClientInfrastructure.Models.Resources.CarbonProfileAllocationModel
                    .AreAllocationsTheSame(firstModel, allocations))
            {
                return Array.Empty<ResourceCarbonProfileAllocationItemModel>();
            }
        }

        return CreateItems(carbonProfilesProvider, firstModel).ToArray();
    }

    private static IEnumerable<ResourceCarbonProfileAllocationItemModel> CreateItems(
        ICarbonProfilesProvider carbonProfilesProvider,
        ClientInfrastructure.Models.Resources.CarbonProfileAllocationModel[] items)
    {
        // Runs lazily; the callers' ToArray forces it to run once.
        foreach (var item in items)
        {
            // An allocation whose profile the provider cannot resolve is skipped, so the result
            // can be shorter than the input.
            if (carbonProfilesProvider.TryGetProfile(item.CarbonProfileId, out var profile))
            {
                yield return new ResourceCarbonProfileAllocationItemModel(profile, item.Multiplier);
            }
        }
    }
}
