/*
 * Reverses a resource substitution across the direct and overhead cost schedules. Schedule items
 * and the lines of their cost estimates each get back their earlier resource, looked up by id in
 * the two maps. Both schedules are loaded for write and the resource schedule for read. The
 * updatable estimates of all items are gathered into one dictionary before a single pass over the
 * items. Locks from the undo context abort the pass with an exception, and domain facts report
 * each line change and each estimate that changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.CostEstimateAggregate;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Facts;
using Calretec.ExpertEstimation.Domain.Facts.CostEstimate;
using Calretec.ExpertEstimation.Domain.Facts.DirectCostSchedule;
using Calretec.ExpertEstimation.Domain.Facts.OverheadCostSchedule;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Update;

namespace Calretec.ExpertEstimation.Domain.UndoSteps.Resources;

public class UndoScheduleItemResourceSubstitutionStep : UndoableOperationStep
{
    private readonly IDirectCostScheduleRepository _directCostScheduleRepository;
    private readonly IOverheadCostScheduleRepository _overheadCostScheduleRepository;
    private readonly IResourceScheduleRepository _resourceScheduleRepository;
    private readonly IDirectCostEstimatesUpdateDomainService _directCostEstimatesUpdateDomainService;
    private readonly IOverheadCostEstimatesUpdateDomainService _overheadCostEstimatesUpdateDomainService;

    public UndoScheduleItemResourceSubstitutionStep(
        IUnitOfWork unitOfWork,
        IDirectCostScheduleRepository directCostScheduleRepository,
        IOverheadCostScheduleRepository overheadCostScheduleRepository,
        IResourceScheduleRepository resourceScheduleRepository,
        IDirectCostEstimatesUpdateDomainService directCostEstimatesUpdateDomainService,
        IOverheadCostEstimatesUpdateDomainService overheadCostEstimatesUpdateDomainService) : base(unitOfWork)
    {
        _directCostScheduleRepository = directCostScheduleRepository;
        _overheadCostScheduleRepository = overheadCostScheduleRepository;
        _resourceScheduleRepository = resourceScheduleRepository;
        _directCostEstimatesUpdateDomainService = directCostEstimatesUpdateDomainService;
        _overheadCostEstimatesUpdateDomainService = overheadCostEstimatesUpdateDomainService;
    }

    public Guid ProjectId { get; set; }
    public IDictionary<Guid, Guid?> ScheduleItemResourceIdMap { get; set; }
    public IDictionary<Guid, Guid?> ResourceIdByCostEstimateLineId { get; set; }

    public override bool Execute(UndoContext context)
    {
        var directCostSchedule = _directCostScheduleRepository.GetForWrite(ProjectId, UnitOfWork);
        var overheadCostSchedule = _overheadCostScheduleRepository.GetForWrite(ProjectId, UnitOfWork);
        var resourcesById = _resourceScheduleRepository.GetForRead(ProjectId).ItemsById;

        // Union merges the two item sets into one sequence and drops duplicates by default
        // equality.
        var allScheduleItems = directCostSchedule.ItemsById.Values.OfType<ICostScheduleItem>()
            .Union(overheadCostSchedule.ItemsById.Values);

        var lockedRecordIds = context.ProjectLocks.Select(l => l.RecordId).ToHashSet();

        // Estimate ids are collected per schedule, so each update service is asked only for the
        // estimates of its own schedule's items.
        var directCostEstimateIds = directCostSchedule.ItemsById.Values
            .Select(i => i.CostEstimateId).ToHashSet();
        var overheadCostEstimateIds = overheadCostSchedule.ItemsById.Values
            .Select(i => i.CostEstimateId).ToHashSet();

        var costEstimatesById = new Dictionary<Guid, IUpdatableCostEstimate>();
        costEstimatesById.AddRange(_directCostEstimatesUpdateDomainService.GetCostEstimatesByIdForUpdating(ProjectId,
            directCostEstimateIds));
        costEstimatesById.AddRange(_overheadCostEstimatesUpdateDomainService.GetCostEstimatesByIdForUpdating(ProjectId,
            overheadCostEstimateIds));

        foreach (var item in allScheduleItems)
        {
            if (ScheduleItemResourceIdMap.ContainsKey(item.Id))
            {
                // A mapped item that is locked stops the whole step, and items earlier in the
                // sequence have already been changed.
                if (lockedRecordIds.Contains(item.Id))
                {
                    throw new ExpertEstimationException(
                        "Substitution cannot be performed because a Schedule Item is locked.");
                }

                item.SetResource(ProjectId, ScheduleItemResourceIdMap[item.Id]);
            }

            // An item whose estimate neither service returned is skipped once its own resource has
            // been handled.
            var costEstimate = costEstimatesById.GetValueOrDefault(item.CostEstimateId);
            if (costEstimate is null)
            {
                continue;
            }

            var wasAnyResourceRemoved = false;
            foreach (var estimateItem in costEstimate.Lines.OfType<CostEstimateLine>())
            {
                if (ResourceIdByCostEstimateLineId.ContainsKey(estimateItem.Id) is false)
                {
                    continue;
                }

                // This lock test checks the schedule item id, so an item outside
                // ScheduleItemResourceIdMap still throws when it is locked and its estimate holds
                // a mapped line.
                if (lockedRecordIds.Contains(item.Id))
                {
                    throw new ExpertEstimationException(
                        "Substitution cannot be performed because a schedule item is locked.");
                }

                var resourceId = ResourceIdByCostEstimateLineId[estimateItem.Id];
                // A null mapped id, or an id missing from the resource schedule, yields no
                // resource. In that case the fact below carries null while the line still receives
                // resourceId.
                var resource = resourceId.HasValue ? resourcesById.GetValueOrDefault(resourceId.Value) : null;

                // SetResource reports whether the line changed, and only a change sets the flag
                // that later triggers the estimate facts.
                var wasChanged = estimateItem.SetResource(resourceId, null);
                if (wasAnyResourceRemoved is false && wasChanged)
                {
                    wasAnyResourceRemoved = true;
                }

                // This fact is raised for every mapped line, whether it changed or not.
                DomainFacts.Raise(new CostEstimateLineResourceChanged(ProjectId, estimateItem.Id, resource?.Id));
            }

            // For example, an estimate with L1 changed and L2 already on its mapped resource
            // yields two line facts, then one ShardChanged. A direct item also gets one
            // DirectCostScheduleItemCostEstimateUpdated, while an item of neither kind gets only
            // ShardChanged.
            if (wasAnyResourceRemoved)
            {
                DomainFacts.Raise(new ShardChanged(costEstimate));
                if (item is IDirectCostScheduleItem directItem)
                {
                    DomainFacts.Raise(new DirectCostScheduleItemCostEstimateUpdated(ProjectId, directItem));
                }
                else if (item is IOverheadCostScheduleItem overheadItem)
                {
                    DomainFacts.Raise(new OverheadCostScheduleItemCostEstimateUpdated(ProjectId, overheadItem));
                }
            }
        }

        return true;
    }
}
