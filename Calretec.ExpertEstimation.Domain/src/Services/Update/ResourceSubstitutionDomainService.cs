/*
 * Replaces a set of resources with one substitute resource across a project and records how to
 * reverse the change. SubstituteResource loads the resource schedule, both cost schedules, the
 * matrices and the quotation comparisons, passing the shared unit of work when loading for write,
 * then walks each in turn. Every walk sends cost estimate lines through
 * SubstituteResourceInCostEstimate, which checks locks, quotes and group cycles before repointing
 * a line. A walk that changes something schedules recalculation, raises domain facts and adds an
 * undo step holding the original resource ids. The undoable operation id returned to the caller
 * can later be passed to RestoreResources.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.CostEstimateAggregate;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Models.QuotationComparisons;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Facts;
using Calretec.ExpertEstimation.Domain.Facts.CostEstimate;
using Calretec.ExpertEstimation.Domain.Facts.DirectCostSchedule;
using Calretec.ExpertEstimation.Domain.Facts.OverheadCostSchedule;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Controller.QuotationComparisons;
using Calretec.ExpertEstimation.Domain.Translation.CostEstimates;
using Calretec.ExpertEstimation.Domain.UndoSteps.Resources;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Resource;
namespace Calretec.ExpertEstimation.Domain.Services.Update
{
    /// <summary>
    /// Relies on the UnitOfWork inherited from the base class for loading aggregates for write,
    /// scheduling calculations and collecting the undo steps of one substitution.
    /// </summary>
    public class ResourceSubstitutionDomainService : DomainServiceThatWritesAggregates,
        IResourceSubstitutionDomainService
    {
        /// <summary>
        /// The repositories and update services only load the aggregates the substitution walks;
        /// the undo manager is used only by RestoreResources.
        /// </summary>
        private readonly IDirectCostScheduleRepository _directCostScheduleRepository;
        private readonly IOverheadCostScheduleRepository _overheadCostScheduleRepository;
        private readonly IResourceScheduleRepository _resourceScheduleRepository;
        private readonly IMatricesRepository _matricesRepository;
        private readonly IQuotationComparisonControllerService _quotationComparisonControllerService;
        private readonly IUndoableOperationManager _undoableOperationManager;
        private readonly IDirectCostEstimatesUpdateDomainService _directCostEstimatesUpdateDomainService;
        private readonly IOverheadCostEstimatesUpdateDomainService _overheadCostEstimatesUpdateDomainService;

        public ResourceSubstitutionDomainService(IUnitOfWork unitOfWork,
            IDirectCostScheduleRepository directCostScheduleRepository,
            IOverheadCostScheduleRepository overheadCostScheduleRepository,
            IResourceScheduleRepository resourceScheduleRepository,
            IMatricesRepository matricesRepository,
            IQuotationComparisonControllerService quotationComparisonControllerService,
            IUndoableOperationManager undoableOperationManager,
            IDirectCostEstimatesUpdateDomainService directCostEstimatesUpdateDomainService,
            IOverheadCostEstimatesUpdateDomainService overheadCostEstimatesUpdateDomainService)
            : base(unitOfWork)
        {
            _directCostScheduleRepository = directCostScheduleRepository;
            _overheadCostScheduleRepository = overheadCostScheduleRepository;
            _resourceScheduleRepository = resourceScheduleRepository;
            _matricesRepository = matricesRepository;
            _quotationComparisonControllerService = quotationComparisonControllerService;
            _undoableOperationManager = undoableOperationManager;
            _directCostEstimatesUpdateDomainService = directCostEstimatesUpdateDomainService;
            _overheadCostEstimatesUpdateDomainService = overheadCostEstimatesUpdateDomainService;
        }

        /// <summary>
        /// The walks run in a fixed order: direct cost schedule, overhead cost schedule, group
        /// resources, matrices, then quotes. A lock, quote or cycle check can throw in the middle
        /// of a walk, and this method does not revert the changes that earlier walks have already
        /// made.
        /// </summary>
        public SubstituteResourceResponse SubstituteResource(Guid projectId, IEnumerable<Guid> resourceIdsToSubstitute,
            Guid substituteResourceId, IEnumerable<Calretec.ExpertEstimation.Dtos.Locks.LockDto> projectLocks)
        {
            // The write copy of the resource schedule confirms that the substitute exists and
            // filters the ids to substitute. The read copy loaded below supplies the resource
            // lookup that every walk shares.
            var originalResourceSchedule = _resourceScheduleRepository.GetForWrite(projectId, UnitOfWork);
            if (!originalResourceSchedule.ItemsById.TryGetValue(substituteResourceId,
                    out var substituteResource))
            {
                throw new ExpertEstimationException($"The substituting resource (Id: {substituteResourceId}) no longer exists.");
            }

            // Ids that are no longer in the schedule are dropped without error. If only stale ids
            // are given, the set is empty, every walk changes nothing and a response is still
            // returned.
            resourceIdsToSubstitute = resourceIdsToSubstitute.Where(originalResourceSchedule.ItemsById.ContainsKey);
            var resourceIdsToSubstituteSet = resourceIdsToSubstitute.ToHashSet();
            // Locks are matched by record id only, whatever kind of record they belong to. A match
            // aborts the substitution only if the locked schedule item, group resource, template
            // or quoter actually holds a substituted resource.
            var lockedEntityIds = projectLocks.Select(l => l.RecordId).ToHashSet();
            var resourceSchedule = _resourceScheduleRepository.GetForRead(projectId);

            var directCostSchedule = _directCostScheduleRepository.GetForWrite(projectId, UnitOfWork);
            // Only cost estimates referenced by some schedule item are fetched for update;
            // duplicate references collapse into one entry in the set.
            var directCostEstimateIds = directCostSchedule.ItemsById.Values.Select(s => s.CostEstimateId).ToHashSet();
            var directCostEstimates =
                _directCostEstimatesUpdateDomainService.GetCostEstimatesByIdForUpdating(projectId, directCostEstimateIds);
            SubstituteResourceOnScheduleItems(projectId, directCostSchedule.ItemsById.Values, directCostEstimates,
                CostScheduleType.DirectCostSchedule, resourceIdsToSubstituteSet, substituteResource.Id, lockedEntityIds, resourceSchedule.ItemsById);

            var overheadCostSchedule = _overheadCostScheduleRepository.GetForWrite(projectId, UnitOfWork);
            var overheadCostEstimateIds =
                overheadCostSchedule.ItemsById.Values.Select(s => s.CostEstimateId).ToHashSet();
            var overheadCostEstimates =
                _overheadCostEstimatesUpdateDomainService.GetCostEstimatesByIdForUpdating(projectId,
                    overheadCostEstimateIds);
            SubstituteResourceOnScheduleItems(projectId, overheadCostSchedule.ItemsById.Values, overheadCostEstimates,
                CostScheduleType.OverheadCostSchedule, resourceIdsToSubstituteSet, substituteResource.Id, lockedEntityIds, resourceSchedule.ItemsById);

            // The read schedule is passed first and the write schedule second. Inside
            // SubstituteResourceOnGroupResources, the first argument is where the substitute is
            // looked up and the second is where the group resources are enumerated.
            SubstituteResourceOnGroupResources(projectId, resourceSchedule, originalResourceSchedule, resourceIdsToSubstituteSet, substituteResource.Id, lockedEntityIds, resourceSchedule.ItemsById);

            var matrices = _matricesRepository.GetForWrite(projectId, UnitOfWork);
            SubstituteResourceOnMatrixCostEstimateTemplates(projectId, matrices.ItemsById.Values, resourceIdsToSubstituteSet, substituteResource.Id, lockedEntityIds, resourceSchedule.ItemsById);

            // Quotes are handled last, so a quoted substitute only throws after the schedules,
            // group resources and matrices have already been changed.
            var quotationComparisons = _quotationComparisonControllerService.GetForWrite(projectId, UnitOfWork);
            SubstituteResourceOnQuotes(projectId, quotationComparisons, resourceIdsToSubstituteSet, substituteResource.Id, lockedEntityIds, resourceSchedule.ItemsById);

            // The id names the undoable operation that collected the undo steps from every walk
            // that made a change; passing it to RestoreResources reverses them.
            return new SubstituteResourceResponse { UndoableOperationId = UnitOfWork.UndoableOperation.Id };
        }

        public RestoreResourcesResponse RestoreResources(Guid undoableOperationId)
        {
            // Undo is handed entirely to the manager, which works from the steps included during
            // substitution; the response carries no data.
            _undoableOperationManager.Undo(undoableOperationId);
            return new();
        }

        /// <summary>
        /// Repoints each schedule item, and the lines of its cost estimate, from any resource in
        /// resourcesToSubstitute to the substitute. An item can change through its own resource,
        /// its estimate lines, or both. Either way it joins changedScheduleItems and is
        /// recalculated.
        /// </summary>
        private void SubstituteResourceOnScheduleItems(Guid projectId, IEnumerable<ICostScheduleItem> scheduleItems,
            IDictionary<Guid, IUpdatableCostEstimate> costEstimatesById, CostScheduleType costScheduleType,
            ISet<Guid> resourcesToSubstitute, Guid substituteResourceId, ISet<Guid> lockedEntityIds,
            IDictionary<Guid, IUpdatableResource> resourcesById)
        {
            // Maps each schedule item id to the resource it held before substitution, so the undo
            // step can put each item back.
            var scheduleItemResourceMap =
                new Dictionary<Guid, Guid?>();
            // Shared by all estimates in this schedule and keyed by line id, with the original
            // resource id as the value; it becomes the undo step's line map.
            var resourceIdByCostEstimateLineId = new Dictionary<Guid, Guid?>();
            var changedScheduleItems = new HashSet<ICostScheduleItem>();
            // resourcesById is the read schedule's lookup, so the substitute must be present there
            // as well as in the write copy the caller checked.
            var substituteResource = resourcesById.GetValueOrDefault(substituteResourceId);
            if (substituteResource == null)
            {
                throw new ExpertEstimationException("The Substitute Resource Id was not found.");
            }
            foreach (var scheduleItem in scheduleItems)
            {
                if (scheduleItem.ResourceId.IsNotNullOrEmpty() && resourcesToSubstitute.Contains(scheduleItem.ResourceId.Value))
                {
                    // A locked item throws only when it holds a substituted resource; locked items
                    // that are not affected do not block the operation.
                    if (lockedEntityIds.Contains(scheduleItem.Id))
                    {
                        throw new ExpertEstimationException($"Substitution cannot be performed because a schedule item is locked.");
                    }
                    // Dictionary.Add throws ArgumentException if the same schedule item id appears
                    // twice in scheduleItems.
                    scheduleItemResourceMap.Add(scheduleItem.Id, scheduleItem.ResourceId);
                    changedScheduleItems.Add(scheduleItem);
                    scheduleItem.SetResource(projectId, substituteResource.Id);
                }

                var costEstimate = costEstimatesById.GetValueOrDefault(scheduleItem.CostEstimateId);
                // An empty quoted set turns off the quotation check and a null parent group turns
                // off the cycle check. For these estimates, each matching line only tests whether
                // the schedule item itself is locked.
                if (costEstimate != null && SubstituteResourceInCostEstimate(projectId, costEstimate, resourcesToSubstitute,
                        substituteResourceId, resourceIdByCostEstimateLineId, new HashSet<Guid>(),
                        null, scheduleItem.Id, "Schedule Item", lockedEntityIds, resourcesById))
                {
                    changedScheduleItems.Add(scheduleItem);
                    DomainFacts.Raise(new ShardChanged(costEstimate));
                    // The casts require items of a direct schedule to implement
                    // IDirectCostScheduleItem and items of an overhead schedule to implement
                    // IOverheadCostScheduleItem; otherwise an InvalidCastException is thrown.
                    if (costScheduleType == CostScheduleType.DirectCostSchedule)
                    {
                        DomainFacts.Raise(new DirectCostScheduleItemCostEstimateUpdated(projectId,
                            (IDirectCostScheduleItem)scheduleItem));
                    }
                    else
                    {
                        DomainFacts.Raise(new OverheadCostScheduleItemCostEstimateUpdated(projectId,
                            (IOverheadCostScheduleItem)scheduleItem));
                    }
                }
            }

            // When nothing changed, no calculation is scheduled and no undo step is added, so an
            // untouched schedule leaves no trace in the undoable operation.
            if (changedScheduleItems.Any())
            {
                if (costScheduleType == CostScheduleType.DirectCostSchedule)
                {
                    this.ScheduleScheduleItemsCalculation<DirectCostScheduleItem>(projectId,
                        ScheduledCalculationType.DirectCostSchedule, changedScheduleItems);
                }
                else
                {
                    this.ScheduleScheduleItemsCalculation<OverheadCostScheduleItem>(projectId,
                        ScheduledCalculationType.OverheadCostSchedule, changedScheduleItems);
                }

                // The step receives the two dictionaries only after the loop has finished filling
                // them.
                UnitOfWork.UndoableOperation.Include<UndoScheduleItemResourceSubstitutionStep>(step =>
                {
                    step.ProjectId = projectId;
                    step.ScheduleItemResourceIdMap = scheduleItemResourceMap;
                    step.ResourceIdByCostEstimateLineId = resourceIdByCostEstimateLineId;
                });
            }
        }

        /// <summary>
        /// Narrows items to the concrete TItemType before scheduling, so items that implement
        /// ICostScheduleItem without being that type are left out, and nothing is scheduled if none
        /// remain. For example, three changed items of which two are DirectCostScheduleItem
        /// schedule one calculation for those two ids.
        /// </summary>
        private void ScheduleScheduleItemsCalculation<TItemType>(Guid projectId,
            ScheduledCalculationType calculationType, IEnumerable<ICostScheduleItem> items)
            where TItemType : ICostScheduleItem
        {
            var typedItems = items.OfType<TItemType>().ToArray();
            if (!typedItems.Any())
            {
                return;
            }

            var typedItemIds = typedItems.Select(csi => csi.Id).ToArray();
            UnitOfWork.ScheduleCalculation(projectId, calculationType, typedItemIds);
        }

        /// <summary>
        /// Repoints the lines in each group resource's cost estimate. A parent group is passed on
        /// only when the substitute is itself a group, and only then does
        /// SubstituteResourceInCostEstimate run its cycle check.
        /// </summary>
        private void SubstituteResourceOnGroupResources(Guid projectId, ResourceSchedule originalResourceSchedule,
            ResourceSchedule resourceSchedule,
            ISet<Guid> resourcesToSubstitute, Guid substituteResourceId,
            ISet<Guid> lockedEntityIds, IDictionary<Guid, IUpdatableResource> resourcesById)
        {
            // If the substitute is missing from the first schedule argument, the whole group walk
            // is skipped without error.
            if (!originalResourceSchedule.ItemsById.TryGetValue(substituteResourceId, out var substituteResource))
            {
                return;
            }
            var groupResources = resourceSchedule.GetResourcesOfType<IGroupResource>().ToArray();
            var resourceIdByCostEstimateLineId = new Dictionary<Guid, Guid?>();
            var hasChanges = false;
            foreach (var groupResource in groupResources)
            {
                IGroupResource updatableGroupResource = null;

                // For a group substitute, the group's entry in the shared lookup becomes the
                // parent group. The indexer throws KeyNotFoundException if that entry is missing,
                // and groups whose entry has no lines are skipped before any check runs.
                if (substituteResource.ResourceType == ResourceType.Group)
                {
                    updatableGroupResource = (IGroupResource)resourcesById[groupResource.Id];
                    if (!updatableGroupResource.CostEstimate.Lines.Any())
                    {
                        continue;
                    }
                }

                // A line map is shared across all groups, while each estimate gets a fresh, empty
                // quoted set, so the quotation check never fires here.
                if (SubstituteResourceInCostEstimate(projectId, groupResource.CostEstimate, resourcesToSubstitute, substituteResourceId, resourceIdByCostEstimateLineId, new HashSet<Guid>(), updatableGroupResource, groupResource.Id, "Group Resource", lockedEntityIds, resourcesById))
                {
                    DomainFacts.Raise(new ShardChanged(groupResource));
                    // Each changed group gets its own Resources calculation, scheduled for its id
                    // alone.
                    UnitOfWork.ScheduleCalculation(projectId, ScheduledCalculationType.Resources, new[] { groupResource.Id });
                    hasChanges = true;
                }
            }

            // Unlike the schedule-item step, this step carries only the line map, because only
            // cost estimate lines were changed.
            if (hasChanges)
            {
                UnitOfWork.UndoableOperation.Include<UndoGroupResourceResourceSubstitutionStep>(step =>
                {
                    step.ProjectId = projectId;
                    step.ResourceIdByCostEstimateLineId = resourceIdByCostEstimateLineId;
                });
            }
        }

        private void SubstituteResourceOnMatrixCostEstimateTemplates(Guid projectId,
            ICollection<IMatrix> matrices,
            ISet<Guid> resourcesToSubstitute, Guid substituteResourceId,
            ISet<Guid> lockedEntityIds, IDictionary<Guid, IUpdatableResource> resourcesById)
        {
            // One line map is shared by the templates of all matrices and becomes the undo step's
            // map.
            var resourceIdByCostEstimateLineId = new Dictionary<Guid, Guid?>();
            bool resourceSubstitutionPerformed = false;
            foreach (var matrix in matrices)
            {
                foreach (var costEstimateTemplate in matrix.MatrixCostEstimateTemplateList.Items)
                {
                    if (SubstituteResourceInCostEstimate(projectId, costEstimateTemplate.CostEstimate,
                            resourcesToSubstitute,
                            substituteResourceId,
                            resourceIdByCostEstimateLineId, new HashSet<Guid>(), null, costEstimateTemplate.Id,
                            "Matrix Cost Estimate Template", lockedEntityIds, resourcesById))
                    {
                        // Only matrix items built from the changed template are recalculated. For
                        // example, if template T is used by items 1 and 3 of a matrix with items 1
                        // to 4, only items 1 and 3 are scheduled.
                        var matrixItemIds = matrix.MatrixItemList.Items
                            .Where(mi => mi.MatrixCostEstimateTemplateId == costEstimateTemplate.Id)
                            .Select(mi => mi.Id).ToArray();
                        UnitOfWork.ScheduleCalculation(projectId,
                            ScheduledCalculationType.MatrixItems, matrix.Id, matrixItemIds);

                        resourceSubstitutionPerformed = true;
                        // ShardChanged is raised once per changed template, so a matrix with two
                        // changed templates raises it twice.
                        DomainFacts.Raise(new ShardChanged(matrix));
                    }
                }
            }

            if (resourceSubstitutionPerformed)
            {
                UnitOfWork.UndoableOperation.Include<UndoMatrixCostEstimateTemplateResourceSubstitutionStep>(step =>
                {
                    step.ProjectId = projectId;
                    step.ResourceIdsByCostEstimateLineId = resourceIdByCostEstimateLineId;
                });
            }
        }

        private void SubstituteResourceOnQuotes(Guid projectId,
            IEnumerable<IQuotationComparisonDomainModel> quotationComparisons, HashSet<Guid> resourcesToSubstitute,
            Guid substituteResourceId, HashSet<Guid> lockedEntityIds,
            IDictionary<Guid, IUpdatableResource> resourcesById)
        {
            var costEstimateLineResourceMap = new Dictionary<Guid, Guid?>();
            var resourceSubstitutionPerformed = false;

            foreach (var quotationComparison in quotationComparisons)
            {
                // The comparison's own resource ids form the quoted set. A matching line in any
                // quoter's estimate throws if the substitute is one of these resources.
                var quotationComparisonResourceIds =
                    quotationComparison.Resources.Select(resource => resource.ResourceId).ToHashSet();

                foreach (var quoter in quotationComparison.QuoterList.Quoters)
                {
                    // Quoters without an independent cost estimate are skipped entirely, including
                    // the lock check on the quoter.
                    if (quoter.IndependentCostEstimate != null)
                    {
                        // The converted estimate is what gets edited; its lines are passed back to
                        // the quoter with UpdateCostEstimateLineResources once a substitution
                        // happens.
                        var quoterCostEstimate = quoter.IndependentCostEstimate.ToEntity();

                        // The cast throws InvalidCastException if the converted entity does not
                        // implement IUpdatableCostEstimate.
                        if (SubstituteResourceInCostEstimate(
                                projectId,
                                (IUpdatableCostEstimate)quoterCostEstimate,
                                resourcesToSubstitute,
                                substituteResourceId,
                                costEstimateLineResourceMap,
                                quotationComparisonResourceIds,
                                null,
                                quoter.Id,
                                $"Quoter '{quoter.Name}' or its Cost Estimate",
                                lockedEntityIds,
                                resourcesById))
                        {
                            quoter.UpdateCostEstimateLineResources(projectId, quoterCostEstimate.Lines);
                            resourceSubstitutionPerformed = true;
                        }
                    }
                }
            }

            if (resourceSubstitutionPerformed)
            {
                UnitOfWork.UndoableOperation.Include<UndoQuoteResourceSubstitutionStep>(
                    step =>
                    {
                        step.ProjectId = projectId;
                        step.ResourceIdByCostEstimateLineId = costEstimateLineResourceMap;
                    });
            }
        }

        // resourcesToSubstitute is the ResourceIds being substituted. resourcesByIds is the IUpdateableResource for both ResourcesToSubstitute
        // as well as substituteResourceId so that we can get the name.
        private bool SubstituteResourceInCostEstimate(Guid projectId, IUpdatableCostEstimate costEstimate,
            ISet<Guid> resourceIdsToSubstitute, Guid substituteResourceId,
            IDictionary<Guid, Guid?> resourceIdByCostEstimateLine, ISet<Guid> quotedResourceIds,
            IGroupResource parentGroupResource, Guid parentEntityId, string parentDescription,
            ISet<Guid> lockedEntityIds, IDictionary<Guid, IUpdatableResource> resourcesById)
        {
            // Returns true only if at least one line was repointed. A null estimate, or one
            // without lines, reports no change, so callers skip facts, calculations and undo steps
            // for it.
            if (costEstimate == null || costEstimate.Lines.IsNullOrEmpty())
            {
                return false;
            }

            // Loaded on every call; it is used only to find the parents of the original resource
            // during the cycle check.
            var resourceSchedule = _resourceScheduleRepository.GetForRead(projectId);
            var hasChanges = false;
            // Only concrete CostEstimateLine entries that have a resource are considered; lines of
            // other kinds are left untouched.
            foreach (var costEstimateLine in costEstimate.Lines.OfType<CostEstimateLine>()
                         .Where(cel => !cel.ResourceId.IsNullOrEmpty()))
            {
                if (!resourceIdsToSubstitute.Contains(costEstimateLine.ResourceId.Value))
                {
                    continue;
                }

                // The lookup must contain the original resource, because its Name and Id are read
                // below without a null check.
                var originalResource = resourcesById.GetValueOrDefault(costEstimateLine.ResourceId.Value);
                // The checks run for each matching line, so an estimate holding none of the
                // substituted resources passes even when its parent is locked or the substitute is
                // quoted. The quotation check tests the substitute id but names the original line
                // resource in its message.
                if (quotedResourceIds != null && quotedResourceIds.Contains(substituteResourceId))
                {
                    throw new ExpertEstimationException(
                        $"Resource {originalResource.Name} is quoted in a Quotation Comparison.");
                }
                if (lockedEntityIds.Contains(parentEntityId))
                {
                    throw new ExpertEstimationException($"Substitution cannot be performed because a {parentDescription} is locked.");
                }
                // Cycle check. Take a group A that contains the original resource R, and a
                // substitute group S whose lines use A. The parents of R include A, and the groups
                // used by S are {S, A}. The intersection {A} is not empty, so the substitution
                // throws instead of making A reach itself through S.
                if (parentGroupResource != null)
                {
                    var substituteResourceAsGroupResource = resourcesById.GetValueOrDefault(substituteResourceId) as IGroupResource;
                    if (substituteResourceAsGroupResource != null)
                    {
                        var parentResources = resourceSchedule.GetParentResources(originalResource.Id);
                        var usedGroupResources =
                            GetUsedGroupResources(substituteResourceAsGroupResource, resourcesById);
                        // The parents are compared as strings against group names, so the match is
                        // by name rather than by id.
                        var intersectingResources = new HashSet<string>(parentResources);
                        intersectingResources.IntersectWith(usedGroupResources);

                        if (intersectingResources.Any())
                        {
                            throw new ExpertEstimationException(
                                $"Resource substitution will cause a circular reference in Group Resource {parentGroupResource.Name}.");
                        }
                    }
                }

                // Records the original resource id before the line is changed. Add throws if the
                // same line id appears twice among the estimates sharing this map.
                resourceIdByCostEstimateLine.Add(costEstimateLine.Id, originalResource.Id);
                costEstimateLine.SetResource(substituteResourceId, null);
                var resource = resourcesById.GetValueOrDefault(substituteResourceId);
                // Raised once per repointed line, carrying the substitute's id taken from the
                // lookup.
                DomainFacts.Raise(
                    new CostEstimateLineResourceChanged(projectId, costEstimateLine.Id, resource.Id));
                hasChanges = true;
            }

            return hasChanges;
        }

        /// <summary>
        /// Returns names, not ids, of the given group and every group nested under it, because they
        /// are intersected with string parent names. For example, a group S whose lines use group
        /// A, which in turn uses group B, yields the names of S, A and B.
        /// </summary>
        private static IEnumerable<string> GetUsedGroupResources(IGroupResource groupResource,
            IDictionary<Guid, IUpdatableResource> resourcesById)
        {
            var usedGroupReseourceIds = new HashSet<Guid>();
            GetUsedGroupResources(groupResource, resourcesById, usedGroupReseourceIds);
            // The indexer throws KeyNotFoundException for any collected id that is not in
            // resourcesById, including the top group's own id.
            return usedGroupReseourceIds.Select(i => resourcesById[i].Name).ToHashSet();
        }

        private static void GetUsedGroupResources(IGroupResource groupResource,
            IDictionary<Guid, IUpdatableResource> resourcesById,
            ISet<Guid> usedGroupResources)
        {
            // The group is added before its lines are checked, so a group with no estimate or no
            // lines still counts itself.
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
                // Lines whose resource is missing from the lookup, or is not a group, are ignored.
                // Child groups are added and then descended depth-first, which adds them again
                // harmlessly because the collection is a set.
                if (resourcesById.GetValueOrDefault(costEstimateLine.ResourceId.Value) is IGroupResource childGroupResource)
                {
                    usedGroupResources.Add(childGroupResource.Id);
                    GetUsedGroupResources(childGroupResource, resourcesById, usedGroupResources);
                }
            }
        }
    }
}
