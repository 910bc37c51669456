/*
 * Reverts a resource substitution on group resources by pointing each recorded cost estimate line
 * back to its earlier resource. A read-only resource schedule supplies name lookups for a circular
 * reference check, while a writable schedule from the unit of work receives the edits. A recorded
 * line in a locked group, or a restored group that would contain itself, throws and stops the
 * step. Each reverted line raises facts, and every touched group is queued for one resources
 * recalculation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.CostEstimateAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Facts;
using Calretec.ExpertEstimation.Domain.Facts.CostEstimate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.UndoSteps.Resources;

/// <summary>
///     Represents an undo step for resource substitution performed on a group resource.
/// </summary>
public class UndoGroupResourceResourceSubstitutionStep : UndoableOperationStep
{
    private readonly IResourceScheduleRepository _resourceScheduleRepository;

    /// <summary>
    ///     Creates a new instance of the <see cref="UndoGroupResourceResourceSubstitutionStep" /> class.
    /// </summary>
    public UndoGroupResourceResourceSubstitutionStep(
        IUnitOfWork unitOfWork,
        IResourceScheduleRepository resourceScheduleRepository) : base(unitOfWork)
    {
        _resourceScheduleRepository = resourceScheduleRepository;
    }

    /// <summary>
    ///     Gets or sets the ID of the project the step belongs to.
    /// </summary>
    public Guid ProjectId { get; set; }

    /// <summary>
    ///     Gets or sets the resource ID per cost estimate line ID.
    /// </summary>
    public IDictionary<Guid, Guid?> ResourceIdByCostEstimateLineId { get; set; }

    /// <inheritdoc />
    public override bool Execute(UndoContext context)
    {
        //Get For Read Only
        var originalResourceSchedule = _resourceScheduleRepository.GetForRead(ProjectId);
        // Keyed by name so the group names returned by GetUsedGroupResources can be mapped back to
        // their resources.
        var originalResourcesByName =
            originalResourceSchedule.ItemsById.Values.ToDictionaryWithCapacity(r => r.Name, r => (IResource)r);
        var originalResources = originalResourceSchedule.ItemsById;

        var resourceSchedule = _resourceScheduleRepository.GetForWrite(ProjectId, UnitOfWork);
        var groupResources = resourceSchedule.GetResourcesOfType<IGroupResource>();
        // Holds the record IDs of all project locks, and group resource IDs are tested against it.
        var lockedGroupResources = context.ProjectLocks.Select(l => l.RecordId).ToHashSet();
        var groupResourcesWithRevertedCostEstimateLines = new HashSet<Guid>();
        foreach (var groupResource in groupResources)
        {
            foreach (var costEstimateLine in groupResource.CostEstimate.Lines)
            {
                // Only lines recorded in the undo map are reverted, and all other lines are left
                // untouched.
                if (!ResourceIdByCostEstimateLineId.ContainsKey(costEstimateLine.Id))
                {
                    continue;
                }

                // The lock test comes after the map test, so a locked group with no recorded lines
                // does not block the undo.
                if (lockedGroupResources.Contains(groupResource.Id))
                {
                    throw new ExpertEstimationException(
                        "Substitution cannot be performed because a Group Resource is locked.");
                }

                var resourceId = ResourceIdByCostEstimateLineId[costEstimateLine.Id];
                // A null recorded ID, or an ID that is no longer in the writable schedule, skips
                // the line and leaves its current resource.
                if (!resourceId.HasValue || !resourceSchedule.ItemsById.TryGetValue(
                        resourceId.Value,
                        out var resource))
                {
                    continue;
                }

                // Example: group A's line reverts to group B, and B contains group C, which
                // contains A. C is in usedGroups and also in usedInGroupResources because its
                // contents include A, so the intersection is not empty and the step throws.
                if (resource.ResourceType == ResourceType.Group && resource is IGroupResource resourceAsGroup)
                {
                    //Check the register to ensure the group resource does not exist in one of its parent resources
                    var usedByResources = resourceSchedule.GetParentResources(resourceAsGroup.Id);

                    //Seek all group resources being used in this group resource,
                    //including any cost estimate items in const estimate lines that contain a group resource
                    var usedGroups = GetUsedGroupResources(resourceAsGroup, originalResources);

                    //Seek all group resources that contain us
                    var usedInGroupResources = new HashSet<string>();
                    foreach (var usedGroup in usedGroups)
                    {
                        // Keeps each used group whose own nested groups, traced through the
                        // original schedule, include the group being edited.
                        if (originalResourcesByName[usedGroup] is IGroupResource originalResourceAsGroup &&
                            GetUsedGroupResources(originalResourceAsGroup, originalResources).Contains(
                                groupResource.Name))
                        {
                            usedInGroupResources.Add(originalResourceAsGroup.Name);
                        }
                    }

                    //Check to ensure we haven't used one of our group resources
                    var circularReferencedGroupResources = new HashSet<string>(usedByResources);
                    circularReferencedGroupResources.UnionWith(usedGroups);
                    circularReferencedGroupResources.IntersectWith(usedInGroupResources);

                    if (circularReferencedGroupResources.Any())
                    {
                        throw new ExpertEstimationException(
                            $"Resource substitution will cause a circular reference in Group Resource {groupResource.Name}.");
                    }
                }

                // Only concrete CostEstimateLine instances can be changed, so other line types get
                // no facts and no recalculation.
                if (costEstimateLine is CostEstimateLine updatableCostEstimateLine)
                {
                    updatableCostEstimateLine.SetResource(resource.Id);

                    DomainFacts.Raise(new CostEstimateLineResourceChanged(ProjectId, costEstimateLine.Id, resource.Id));
                    groupResourcesWithRevertedCostEstimateLines.Add(groupResource.Id);

                    // This is raised once per reverted line, so a group with several reverted
                    // lines raises it several times.
                    DomainFacts.Raise(new ShardChanged(groupResource));
                }
            }
        }

        //Recalculate all group resources that have been impacted
        if (groupResourcesWithRevertedCostEstimateLines.Any())
        {
            // One calculation is scheduled for all touched groups together, rather than one per
            // line.
            UnitOfWork.ScheduleCalculation(ProjectId, ScheduledCalculationType.Resources,
                groupResourcesWithRevertedCostEstimateLines.ToArray());
        }

        // Any failure is thrown as an exception, so reaching this point always reports success.
        return true;
    }

    /// <summary>
    /// Returns names rather than IDs, and the set includes the starting group itself.
    /// </summary>
    private static HashSet<string> GetUsedGroupResources(
        IGroupResource groupResource,
        IDictionary<Guid, IUpdatableResource> resourcesById)
    {
        var usedGroupResources = new HashSet<Guid>();

        GetUsedGroupResources(groupResource, resourcesById, usedGroupResources);

        // Every collected ID must be a key in resourcesById, or the indexer throws.
        return usedGroupResources.Select(i => resourcesById[i].Name).ToHashSet();
    }

    private static void GetUsedGroupResources(
        IGroupResource groupResource,
        IDictionary<Guid, IUpdatableResource> resourcesById,
        ISet<Guid> usedGroupResources)
    {
        // The starting group is added first, so callers always find it in the result.
        usedGroupResources.Add(groupResource.Id);
        if (groupResource.CostEstimate == null || groupResource.CostEstimate.Lines.IsNullOrEmpty())
        {
            return;
        }

        foreach (var costEstimateLine in groupResource.CostEstimate.Lines)
        {
            if (costEstimateLine.ResourceId.IsNullOrEmpty())
            {
                continue;
            }

            // A line whose resource is missing from the dictionary, or is not a group, adds
            // nothing and is not followed.
            if (resourcesById.GetValueOrDefault(costEstimateLine.ResourceId.Value) is not IGroupResource
                costEstimateGroupResource)
            {
                continue;
            }

            usedGroupResources.Add(costEstimateGroupResource.Id);
            // Recurses into each nested group, so the set gathers groups at every depth.
            GetUsedGroupResources(costEstimateGroupResource, resourcesById, usedGroupResources);
        }
    }
}
