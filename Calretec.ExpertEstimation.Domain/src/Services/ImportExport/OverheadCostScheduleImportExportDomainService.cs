/*
 * Converts a project's overhead cost schedule into flat export models and rebuilds it from them on
 * import. Export loads the overhead schedule, the direct cost schedule, the project's schedule
 * user columns and the needed cost estimates once. It then maps each item, turning parent links
 * into line numbers, direct-schedule allocations and user column ids into portable forms, and
 * nests the item's exported cost estimate when one is found. Import walks the exported items in
 * ascending line number. For each item it first imports and registers a new cost estimate, because
 * the added item stores that estimate's id, and then remaps the resource id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Creation;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ImportExport.Model;

namespace Calretec.ExpertEstimation.Domain.Services.ImportExport;

/// <summary>
/// The base class supplies UnitOfWork and the helpers called unqualified here (GetParentLineNumber,
/// GetParentId, the allocation and user-column mappers).
/// </summary>
public class OverheadCostScheduleImportExportDomainService : CostScheduleImportExportDomainServiceBase, IOverheadCostScheduleImportExportDomainService
{
    private readonly IOverheadCostScheduleRepository _overheadCostScheduleRepository;
    private readonly IDirectCostScheduleRepository _directCostScheduleRepository;
    private readonly ICostEstimateImportExportDomainService _costEstimateImportExportDomainService;
    private readonly IEffectiveParentQueryDomainService _effectiveParentQueryDomainService;
    private readonly IProjectRepository _projectRepository;
    private readonly IOverheadCostEstimatesQueryDomainService _costEstimatesQueryDomainService;
    private readonly IOverheadCostEstimateCreationDomainService _costEstimateCreationDomainService;

    public OverheadCostScheduleImportExportDomainService(IUnitOfWork unitOfWork, IOverheadCostScheduleRepository overheadCostScheduleRepository, IDirectCostScheduleRepository directCostScheduleRepository, ICostEstimateImportExportDomainService costEstimateImportExportDomainService, IEffectiveParentQueryDomainService effectiveParentQueryDomainService, IProjectRepository projectRepository, IOverheadCostEstimatesQueryDomainService costEstimatesQueryDomainService, IOverheadCostEstimateCreationDomainService costEstimateCreationDomainService)
        : base(unitOfWork)
    {
        _overheadCostScheduleRepository = overheadCostScheduleRepository;
        _directCostScheduleRepository = directCostScheduleRepository;
        _costEstimateImportExportDomainService = costEstimateImportExportDomainService;
        _effectiveParentQueryDomainService = effectiveParentQueryDomainService;
        _projectRepository = projectRepository;
        _costEstimatesQueryDomainService = costEstimatesQueryDomainService;
        _costEstimateCreationDomainService = costEstimateCreationDomainService;
    }

    /// <summary>
    /// All lookups are loaded before mapping, so the per-item projection works purely in memory
    /// against these collections.
    /// </summary>
    public CostScheduleItemExportModel[] Export(Guid projectId, bool withSpreadsheetLinks)
    {
        var overheadCostSchedule = _overheadCostScheduleRepository.GetForRead(projectId);
        var directCostSchedule = _directCostScheduleRepository.GetForRead(projectId);
        // Maps user column id to display name so exported values are keyed by name; Import maps
        // names back through ScheduleUserColumnIdsByName. ToDictionary throws if two columns share
        // an id.
        var userColumnLookup = _projectRepository.GetForRead(projectId).ProjectUserColumns.ScheduleUserColumns.ToDictionary(i => i.Id, i => i.Name);
        // The set removes repeated estimate ids, so an estimate shared by several items is
        // requested once.
        var costEstimateIds = overheadCostSchedule.ItemsById.Values.Select(i => i.CostEstimateId).ToHashSet();
        var costEstimatesById = _costEstimatesQueryDomainService.GetCostEstimatesById(projectId, costEstimateIds, true);

        return overheadCostSchedule.ItemsById.Values.Select(i =>
        {
            var exportModel = new CostScheduleItemExportModel
            {
                Id = i.Id,
                ParentLineNumber = GetParentLineNumber(overheadCostSchedule.ItemsById.Values, i),
                Description = i.Description,
                Unit = i.Unit,
                LineNumber = i.LineNumber,
                ItemNumber = i.ItemNumber,
                ItemState = i.ItemState,
                ItemType = i.ItemType,
                Quantity = i.Quantity,
                EstimatedQuantity = i.EstimatedQuantity,
                Formula = i.Formula,
                ResourceId = i.ResourceId,
                ExcludedFromProject = i.ExcludedFromProject,
                LockedSellRate = i.LockedSellRate,
                ItemWeighting = i.ItemWeighting,
                TotalPercentageAllocated = i.TotalPercentageAllocated,
                SpecificSpreadAllocations = ExportAllocations(i.DirectCostScheduleAllocations, directCostSchedule.ItemsById.Values),
                UserColumnValues = ExportUserColumns(i.UserColumnValues, userColumnLookup),
                AnticipatedValue = i.AnticipatedValue,
                AnticipatedValueType = i.AnticipatedValueType,
                Highlight = (global::Calretec.ExpertEstimation.Dtos.Formatting.SerializableColor?)i.Highlight,
                Underline = i.Underline,
                Italics = i.Italics,
                Bold = i.Bold,
                ApplyToItemType = i.ApplyToItemType,
                MarginType = i.MarginType,
                MarginValue = i.MarginValue,
                DurationType = i.DurationType,
                Duration = i.Duration,
                LinkedItemNoteIds = i.LinkedItemNoteIds.ToArray(),
                HasPreceedingPageBreak = i.HasPrecedingPageBreak,
            };

            // An item whose estimate id is absent from the lookup is exported with CostEstimate
            // left unset instead of failing.
            var estimate = costEstimatesById.GetValueOrDefault(i.CostEstimateId);
            if (estimate != null)
            {
                exportModel.CostEstimate = _costEstimateImportExportDomainService.Export(estimate, withSpreadsheetLinks);
            }

            return exportModel;
        }).ToArray();
    }

    public void Import(Services.ImportExport.Context.IProjectImportContext importContext)
    {
        // A null item list leaves the schedules untouched; an empty array still loads them but
        // adds nothing.
        if (importContext.ExportModel.OverheadCostSchedule.Items == null) return;
        var overheadCostSchedule = _overheadCostScheduleRepository.GetForWrite(importContext.ProjectId, UnitOfWork);
        var directCostSchedule = _directCostScheduleRepository.GetForRead(importContext.ProjectId, false);

        // Sorting by line number means that when item N is processed, every exported item with a
        // lower line number has already been added, so GetParentId sees only those plus whatever
        // the schedule held before.
        importContext.ExportModel.OverheadCostSchedule.Items.OrderBy(i => i.LineNumber).ForEach(i =>
            {
                var parentId = GetParentId(overheadCostSchedule.ItemsById.Values, i);
                // The effective parent is resolved against the schedule's items as they stand at
                // this point in the loop.
                var effectiveParentId = _effectiveParentQueryDomainService.GetId(parentId, overheadCostSchedule.ItemsById);
                
                // Each item gets its own newly imported estimate. If registration fails, the
                // exception aborts the whole import, and items added earlier in this loop remain
                // on the in-memory schedule.
                var costEstimate = _costEstimateImportExportDomainService.Import(i.CostEstimate, importContext) as Entities.CostEstimateAggregate.CostEstimate;
                if (!_costEstimateCreationDomainService.AddCostEstimate(importContext.ProjectId, costEstimate))
                {
                    throw new ExpertEstimationException("Unable to create Cost Estimate for Overhead Cost Schedule Item.");
                }

                // A resource reference survives only if the export gives one and the context has a
                // new id for it. Example: exported resource A mapped to B gives B; an unmapped or
                // missing resource gives null rather than an error.
                var resourceId = i.ResourceId.IsNullOrEmpty() || !importContext.ResourceNewIdsByExportId.ContainsKey(i.ResourceId.Value)
                    ? (Guid?)null
                    : importContext.ResourceNewIdsByExportId[i.ResourceId.Value];

                // The parent id and effective parent id computed above, and the id of the estimate
                // just created, tie this item into the rebuilt schedule.
                var item = overheadCostSchedule.AddItem(
                    lineNumber: i.LineNumber,
                    itemNumber: i.ItemNumber,
                    description: i.Description,
                    formula: i.Formula,
                    quantity: i.Quantity,
                    resourceId: resourceId,
                    unit: i.Unit,
                    excludedFromProject: i.ExcludedFromProject,
                    itemType: i.ItemType,
                    itemState: i.ItemState,
                    lockedSellRate: i.LockedSellRate,
                    costEstimateId: costEstimate.Id,
                    itemWeighting: i.ItemWeighting,
                    totalPercentageAllocated: i.TotalPercentageAllocated,
                    directAllocations: ImportAllocations(i.SpecificSpreadAllocations, directCostSchedule.ItemsById.Values),
                    parentId: parentId,
                    effectiveParentId: effectiveParentId,
                    estimatedQuantity: i.EstimatedQuantity,
                    userColumnValues: ImportUserColumnValues(i.UserColumnValues, importContext.ScheduleUserColumnIdsByName),
                    durationType: i.DurationType,
                    duration: i.Duration, 
                    linkedItemNoteIds: i.LinkedItemNoteIds,
                    anticipatedValue: i.AnticipatedValue,
                    anticipatedValueType: i.AnticipatedValueType,
                    highlight: i.Highlight,
                    underline: i.Underline,
                    italics: i.Italics,
                    bold: i.Bold,
                    applyToItemType: i.ApplyToItemType,
                    marginType: i.MarginType,
                    marginValue: i.MarginValue,
                    hasPrecedingPageBreak: i.HasPreceedingPageBreak
                );

                // Note ids are handed to AddItem and also linked one by one with the project id,
                // using the ids exactly as exported.
                if (i.LinkedItemNoteIds != null && i.LinkedItemNoteIds.Any())
                {
                    foreach (var link in i.LinkedItemNoteIds)
                    {
                        item.AddItemNoteLink(importContext.ProjectId, link);
                    }
                }
            }
        );

    }
}
