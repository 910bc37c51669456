/*
 * Exports and imports a project's direct cost schedule. Export reads the schedule, its spread
 * groups, the project's schedule user columns and the lines' cost estimates, and flattens each
 * line into a CostScheduleItemExportModel. Import works in two passes over the exported lines. The
 * first pass adds each line in line-number order, creating its cost estimate and remapping
 * resource, user column and matrix references. The second pass restores spread allocations, which
 * point at other lines. A dictionary from exported id to new item carries state between the
 * passes, and the schedule is loaded for write through the inherited unit of work.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.CostEstimateAggregate;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Creation;
using Calretec.ExpertEstimation.Domain.Services.ImportExport.Context;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ImportExport.Model;
using Calretec.ExpertEstimation.Interfaces;


namespace Calretec.ExpertEstimation.Domain.Services.ImportExport
{
    public class DirectCostScheduleImportExportDomainService : CostScheduleImportExportDomainServiceBase, IDirectCostScheduleImportExportDomainService
    {
        private readonly IDirectCostScheduleRepository _directCostScheduleRepository;
        private readonly IMatricesRepository _matricesRepository;
        private readonly ICostEstimateImportExportDomainService _costEstimateImportExportDomainService;
        private readonly IMatrixItemNameCreateDomainService _matrixItemNameCreateDomainService;
        private readonly ISpreadGroupsRepository _spreadGroupsRepository;
        private readonly IProjectRepository _projectRepository;
        /// <summary>
        /// Used on import to turn a line's parent id into its effective parent id, looked up
        /// against the items the schedule holds at that point.
        /// </summary>
        private readonly IEffectiveParentQueryDomainService _effectiveParentQueryDomainService;
        private readonly IDirectCostEstimatesQueryDomainService _costEstimatesQueryDomainService;
        private readonly IDirectCostEstimateCreationDomainService _costEstimateCreationDomainService;


        public DirectCostScheduleImportExportDomainService(IUnitOfWork unitOfWork,
            IDirectCostScheduleRepository directCostScheduleRepository, 
            IMatricesRepository matricesRepository,
            ICostEstimateImportExportDomainService costEstimateImportExportDomainService,
            IMatrixItemNameCreateDomainService matrixItemNameCreateDomainService,
            ISpreadGroupsRepository spreadGroupsRepository,
            IProjectRepository projectRepository,
            IEffectiveParentQueryDomainService effectiveParentQueryDomainService,
            IDirectCostEstimatesQueryDomainService costEstimatesQueryDomainService,
            IDirectCostEstimateCreationDomainService costEstimateCreationDomainService
           )
            : base(unitOfWork)
        {
            _directCostScheduleRepository = directCostScheduleRepository;
            _matricesRepository = matricesRepository;
            _costEstimateImportExportDomainService = costEstimateImportExportDomainService;
            _matrixItemNameCreateDomainService = matrixItemNameCreateDomainService;
            _spreadGroupsRepository = spreadGroupsRepository;
            _projectRepository = projectRepository;
            _effectiveParentQueryDomainService = effectiveParentQueryDomainService;
            _costEstimatesQueryDomainService = costEstimatesQueryDomainService;
            _costEstimateCreationDomainService = costEstimateCreationDomainService;
        }


        /// <summary>
        /// Builds one export model per line held in ItemsById. Each model gets its parent line
        /// number, spread group name, user column values by name, allocations and exported cost
        /// estimate.
        /// </summary>
        public CostScheduleItemExportModel[] Export(Guid projectId, bool withSpreadsheetLinks)
        {
            var schedule = _directCostScheduleRepository.GetForRead(projectId, true);
            var groups = _spreadGroupsRepository.GetForRead(projectId, true);
            var project = _projectRepository.GetForRead(projectId, true);
            // Maps each schedule line id to the name of the spread group it is assigned to. A line
            // assigned to more than one group takes the first group only.
            var spreadGroupNamesByCostScheduleId = groups.Items
                                                            .SelectMany(sg => sg.AssignedDirectCostScheduleIds
                                                                .Select(i => new { SpreadGroupName = sg.Name, CostScheduleItemId = i }))
                                                            .GroupBy(k => k.CostScheduleItemId)
                                                            .ToDictionaryWithCapacity(g => g.Key, g => g.First().SpreadGroupName);
            // Exported user column values are keyed by column name rather than id, and import maps
            // them back through ScheduleUserColumnIdsByName.
            var userColumnLookup = project.ProjectUserColumns.ScheduleUserColumns.ToDictionaryWithCapacity(
                i => i.Id, i => i.Name);

            // The set removes duplicates, so an estimate shared by several lines is requested only
            // once in the single batch query below.
            var costEstimateIds = schedule.ItemsById.Values.Select(i => i.CostEstimateId).ToHashSet();
            var costsCostEstimatesCostEstimatesById = _costEstimatesQueryDomainService.GetCostEstimatesById(projectId, costEstimateIds, true);

            // CostEstimate stays null when the batch result has no entry for the line's id, or
            // when the entry does not implement IUpdatableCostEstimate.
            return
                schedule.ItemsById.Values.Select(i => new CostScheduleItemExportModel
                {
                    Id = i.Id,
                    ParentLineNumber = GetParentLineNumber(schedule.ItemsById.Values, i),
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
                    SpreadGroupName = !spreadGroupNamesByCostScheduleId.ContainsKey(i.Id) ? null : spreadGroupNamesByCostScheduleId[i.Id],
                    ExcludedFromProject = i.ExcludedFromProject,
                    NominationType = i.NominationType,
                    NominationValue = i.NominationValue,
                    LockedSellRate = i.LockedSellRate,
                    ProvisionalSum = i.ProvisionalSum,
                    MatrixItem = i.MatrixItemIdentifier == null
                        ? null
                        : new MatrixItemExportModel()
                        {
                            MatrixName = i.MatrixItemIdentifier.MatrixName,
                            MatrixItemName = i.MatrixItemIdentifier.MatrixItemName,
                        },
                    ItemWeighting = i.ItemWeighting,
                    TotalPercentageAllocated = i.TotalPercentageAllocated,
                    SpecificSpreadAllocations = ExportAllocations(i.DirectCostScheduleAllocations, schedule.ItemsById.Values),
                    IsHidden = i.IsHidden,
                    UserColumnValues = ExportUserColumns(i.UserColumnValues, userColumnLookup),
                    AnticipatedValueType = i.AnticipatedValueType,
                    AnticipatedValue = i.AnticipatedValue,
                    Highlight = i.Highlight,
                    Underline = i.Underline,
                    Italics = i.Italics,
                    Bold = i.Bold,
                    ZeroSellText = i.ZeroSellText,
                    ReceivesOverheadSpread = i.ReceivesOverheadSpread,
                    ReceivesMarginSpread = i.ReceivesMarginSpread,
                    ReceivesPreAdjustmentSpread = i.ReceivesPreAdjustmentSpread,
                    ReceivesPostAdjustmentSpread = i.ReceivesPostAdjustmentSpread,
                    ReceivesRiskAndOpportunitiesSpread = i.ReceivesRiskAndOpportunitiesSpread,
                    ReceivesHiddenItemSpread = i.ReceivesHiddenItemSpread,
                    ApplyToItemType = i.ApplyToItemType,
                    MarginType = i.MarginType,
                    MarginValue = i.MarginValue,
                    DurationType = i.DurationType,
                    Duration = i.Duration,
                    LinkedItemNoteIds = i.LinkedItemNoteIds.ToArray(),
                    HasPreceedingPageBreak = i.HasPrecedingPageBreak,
                    CostEstimate = costsCostEstimatesCostEstimatesById.GetValueOrDefault(i.CostEstimateId) is not IUpdatableCostEstimate costEstimate ? default : _costEstimateImportExportDomainService.Export(costEstimate, withSpreadsheetLinks),
                }).ToArray();
        }


        /// <summary>
        /// Expects importContext to already map exported resource ids to new ids and schedule user
        /// column names to ids. A missing Items array makes the import a no-op.
        /// </summary>
        public void Import(IProjectImportContext importContext)
        {
            if (importContext.ExportModel.DirectCostSchedule.Items == null)
                return;

            // Loaded for write against the unit of work so the items and estimates added below are
            // tracked there together.
            var schedule = _directCostScheduleRepository.GetForWrite(importContext.ProjectId, UnitOfWork);
            var matrices = _matricesRepository.GetForRead(importContext.ProjectId, false);
            var matrixLookup = matrices.ItemsById.Values.ToDictionaryWithCapacity(i => i.Name);
            // A per-matrix cache of matrix item names, filled lazily by GetMatrixIdentifier, so
            // each matrix's name set is built at most once per import.
            var matrixItemLookups = new Dictionary<string, HashSet<string>>();
            // Links exported line ids to the new items, so the allocation pass can find the item
            // to update.
            var oldIdToNewItemLookup = new Dictionary<Guid, ICostScheduleItem>();

            // Lines are added in ascending line number. When a line's parent is looked up, the
            // schedule therefore holds the lines with lower numbers plus whatever it held before
            // the import.
            importContext.ExportModel.DirectCostSchedule.Items
                .OrderBy(i => i.LineNumber)
                .ForEach(i =>
                {
                    // Passed by ref so the repaired ItemType is the value that AddItem receives
                    // below.
                    RepairInvalidData(ref i, importContext.Warnings);

                    var parentId = GetParentId(schedule.ItemsById.Values, i);
                    var effectiveParentId = _effectiveParentQueryDomainService.GetId(parentId, schedule.ItemsById);

                    // The estimate is imported and registered before the line because the line
                    // stores its id. If registration fails, the whole import stops with an
                    // exception.
                    var costEstimate = _costEstimateImportExportDomainService.Import(i.CostEstimate, importContext) as CostEstimate;
                    if (!_costEstimateCreationDomainService.AddCostEstimate(importContext.ProjectId, costEstimate))
                        throw new ExpertEstimationException("Unable to create Cost Estimate for Direct Cost Schedule Item.");

                    // Remaps the exported resource id to the one created during this import. For
                    // example, exported resource A mapped to new id B gives B. An empty id, or one
                    // absent from the map, leaves the line with no resource.
                    var resourceId = i.ResourceId.IsNullOrEmpty() || !importContext.ResourceNewIdsByExportId.TryGetValue(i.ResourceId.Value, out var resId)
                            ? default(Guid?)
                            : resId;

                    // Allocations start empty here because they can reference lines not yet added.
                    // The second pass fills them in.
                    var costScheduleItem = schedule.AddItem(i.LineNumber, i.ItemNumber, i.Description, i.Formula, i.Quantity,
                        resourceId, i.Unit, i.ExcludedFromProject, i.ItemType, i.ItemState, i.LockedSellRate,
                        costEstimate.Id, parentId, effectiveParentId, i.ProvisionalSum, i.NominationType, i.NominationValue,
                        GetMatrixIdentifier(matrixLookup, matrixItemLookups, i.MatrixItem), i.ItemWeighting, i.TotalPercentageAllocated,
                        new Dictionary<Guid, decimal?>(), i.IsHidden, i.EstimatedQuantity,
                        ImportUserColumnValues(i.UserColumnValues, importContext.ScheduleUserColumnIdsByName), i.AnticipatedValue,
                        i.AnticipatedValueType,
                        i.Highlight, i.Underline, i.Italics, i.Bold, i.ZeroSellText, i.ReceivesOverheadSpread,
                        i.ReceivesMarginSpread, i.ReceivesPreAdjustmentSpread, i.ReceivesPostAdjustmentSpread,
                        i.ReceivesRiskAndOpportunitiesSpread, i.ReceivesHiddenItemSpread, i.ApplyToItemType, i.MarginType,
                        i.MarginValue, i.DurationType, i.Duration, i.LinkedItemNoteIds, i.HasPreceedingPageBreak);

                    if (i.LinkedItemNoteIds != null && i.LinkedItemNoteIds.Any())
                    {
                        foreach (var linkedItemNoteId in i.LinkedItemNoteIds)
                        {
                            costScheduleItem.AddItemNoteLink(importContext.ProjectId, linkedItemNoteId);
                        }
                    }

                    // Keyed by the exported id. A repeated exported id would leave only the last
                    // added item reachable here.
                    oldIdToNewItemLookup[i.Id] = costScheduleItem;
                });

            // Spread allocation references refer to other items within the schedule.
            importContext.ExportModel.DirectCostSchedule.Items.WithoutNullElements(i => i.SpecificSpreadAllocations)
                .ToArray().ForEach(item =>
                {
                    // Runs only for lines whose exported allocations are non-null. All lines exist
                    // by now, so the references can resolve against schedule.ItemsById.
                    var allocationItems = ImportAllocations(item.SpecificSpreadAllocations, schedule.ItemsById.Values);
                    // Replaces the empty allocation set given at creation with the resolved
                    // allocations.
                    oldIdToNewItemLookup[item.Id].DirectCostScheduleAllocations.ReplaceWith(allocationItems);
                });
        }

        private void RepairInvalidData(ref CostScheduleItemExportModel itemModel, ICollection<string> importWarningMessages)
        {
            // Do not allow saving schedule items set to be both a Provisional Sum and Rate Only. Provisional Sum setting takes precedence.
            if (itemModel.ProvisionalSum.HasValue && itemModel.ItemType == CostScheduleItemType.RateOnly)
            {
                itemModel.ItemType = CostScheduleItemType.Contributing;
                importWarningMessages.Add(
                    $"Direct Cost Schedule Line Number {itemModel.LineNumber} is configured as both a Provisional Sum and Rate Only Item. \nIt has been imported as a Provisional Sum.");
            }
        }


        /// <summary>
        /// Resolves an exported matrix reference against the project's matrices by name. It returns
        /// null when there is no reference, when the matrix name is blank, or when no matrix has
        /// that name.
        /// </summary>
        private MatrixItemIdentifier? GetMatrixIdentifier(Dictionary<string, IMatrix> matrixLookup, Dictionary<string, HashSet<string>> matrixItemLookup, MatrixItemExportModel? matrixItem)
        {
            if (matrixItem == null || matrixItem.MatrixName.IsNullOrWhiteSpace() || !matrixLookup.TryGetValue(matrixItem.MatrixName, out var matrix))
                return default;

            // The name set is built on the first request for this matrix and reused for later
            // lines.
            if (!matrixItemLookup.ContainsKey(matrix.Name))
                matrixItemLookup[matrix.Name] = matrix.MatrixItemList.Items.Select(i => i.MatrixItemName).ToHashSet();

            // When the item name is blank or not found in the matrix, a name is generated from the
            // exported vertical and horizontal values and the matrix name is kept. For example,
            // matrix "M" with unknown item "X" keeps "M" with a generated item name.
            var existsInMatrx = matrixItemLookup[matrix.Name].Contains(matrixItem.MatrixItemName);
            return new MatrixItemIdentifier(matrixItem.MatrixName,
                matrixItem.MatrixItemName.IsNullOrWhiteSpace() || !existsInMatrx
                    ? _matrixItemNameCreateDomainService.MatrixItemNameGenerator(matrixItem.Vertical, matrixItem.Horizontal, null)
                    : matrixItem.MatrixItemName);
        }
    }
}
