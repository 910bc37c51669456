/*
 * Builds clipboard payloads for copying selected direct or overhead cost schedule items, together
 * with everything they reference so a paste can rebuild them. GetDirectCostScheduleItems and
 * GetOverheadCostScheduleItems read the project's schedule, calculation results and cost
 * estimates. They convert each item through the matching ToClipboardModel overload, then call
 * private collectors for resource names, take-off sets, item notes and user-defined columns.
 * Matrices and code set allocations come from the injected clipboard and query services. The
 * take-off collector also fills a resource-to-take-off dependency dictionary owned by the calling
 * method, which places it on the returned model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Dtos.CodeSets.Query;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Dtos.Matrices.Query;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Contexts;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.TakeOffSetAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Clipboard.Shared;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Interfaces.ItemNotes;

namespace Calretec.ExpertEstimation.Domain.Services.Clipboard
{
    /// <summary>
    /// Works only through injected collaborators held in readonly fields; it keeps no per-call
    /// state in fields, so each call builds its lookups afresh from the repositories.
    /// </summary>
    public class CostScheduleItemClipboardDomainService : DomainService,
        ICostScheduleItemClipboardDomainService
    {
        private readonly ICostEstimateClipboardDomainService _costEstimateClipboardDomainService;
        private readonly IDirectCostScheduleCalculationResultsRepository _directCostScheduleCalculationResultsRepository;
        private readonly IOverheadCostScheduleCalculationResultsRepository _overheadCostScheduleCalculationResultsRepository;
        private readonly IDirectCostScheduleRepository _directCostScheduleRepository;
        private readonly IOverheadCostScheduleRepository _overheadCostScheduleRepository;
        private readonly IResourceScheduleRepository _resourceScheduleRepository;
        private readonly ITakeOffSetRepository _takeOffSetRepository;
        private readonly IProjectRepository _projectRepository;
        private readonly ITakeOffSetClipboardDomainService _takeOffClipboardDomainService;
        private readonly IMatrixQueryDomainService _matrixQueryDomainService;
        private readonly IResourcesQueryDomainService _resourcesQueryDomainService;
        private readonly IMatricesClipboardDomainService _matricesClipboardDomainService;
        private readonly IItemNotesRepository _itemNotesRepository;
        private readonly IItemNoteClipboardDomainService _itemNoteClipboardDomainService;
        private readonly IDirectCostEstimatesQueryDomainService _directCostEstimatesQueryDomainService;
        private readonly IOverheadCostEstimatesQueryDomainService _overheadCostEstimatesQueryDomainService;
        private readonly IDirectCostEstimateCalculationResultsQueryDomainService _directCostEstimateCalculationResultsQueryDomainService;

        /// <summary>
        /// Supplies cost estimate calculation results for overhead schedules; the direct
        /// counterpart above is used by the direct path.
        /// </summary>
        private readonly IOverheadCostEstimateCalculationResultsQueryDomainService
            _overheadCostEstimateCalculationResultsQueryDomainService;
        private readonly ICodeSetQueryDomainService _codeSetQueryDomainService;
        private readonly IResourceScheduleCalculationResultsRepository _resourceScheduleCalculationResultsRepository;
        /// <summary>
        /// Passed into the code set request in both schedule methods.
        /// </summary>
        private readonly ICurrentContext _currentContext;

        public CostScheduleItemClipboardDomainService(
            ICostEstimateClipboardDomainService costEstimateClipboardDomainService,
            IDirectCostScheduleCalculationResultsRepository directCostScheduleCalculationResultsRepository,
            IOverheadCostScheduleCalculationResultsRepository overheadCostScheduleCalculationResultsRepository,
            IDirectCostScheduleRepository directCostScheduleRepository,
            IOverheadCostScheduleRepository overheadCostScheduleRepository,
            IResourceScheduleRepository resourceScheduleRepository,
            ITakeOffSetRepository takeOffSetRepository,
            IProjectRepository projectRepository,
            ITakeOffSetClipboardDomainService takeOffClipboardDomainService,
            IMatrixQueryDomainService matrixQueryDomainService,
            IResourcesQueryDomainService resourcesQueryDomainService,
            IMatricesClipboardDomainService matricesClipboardDomainService,
            IItemNotesRepository itemNotesRepository,
            IItemNoteClipboardDomainService itemNoteClipboardDomainService,
            IDirectCostEstimatesQueryDomainService directCostEstimatesQueryDomainService,
            IOverheadCostEstimatesQueryDomainService overheadCostEstimatesQueryDomainService,
            IDirectCostEstimateCalculationResultsQueryDomainService directCostEstimateCalculationResultsQueryDomainService,
            IOverheadCostEstimateCalculationResultsQueryDomainService overheadCostEstimateCalculationResultsQueryDomainService,
            ICodeSetQueryDomainService codeSetQueryDomainService,
            IResourceScheduleCalculationResultsRepository resourceScheduleCalculationResultsRepository, ICurrentContext currentContext)
        {
            _costEstimateClipboardDomainService = costEstimateClipboardDomainService;
            _directCostScheduleCalculationResultsRepository = directCostScheduleCalculationResultsRepository;
            _overheadCostScheduleCalculationResultsRepository = overheadCostScheduleCalculationResultsRepository;
            _directCostScheduleRepository = directCostScheduleRepository;
            _overheadCostScheduleRepository = overheadCostScheduleRepository;
            _resourceScheduleRepository = resourceScheduleRepository;
            _takeOffSetRepository = takeOffSetRepository;
            _projectRepository = projectRepository;
            _takeOffClipboardDomainService = takeOffClipboardDomainService;
            _matrixQueryDomainService = matrixQueryDomainService;
            _resourcesQueryDomainService = resourcesQueryDomainService;
            _matricesClipboardDomainService = matricesClipboardDomainService;
            _itemNotesRepository = itemNotesRepository;
            _itemNoteClipboardDomainService = itemNoteClipboardDomainService;
            _directCostEstimatesQueryDomainService = directCostEstimatesQueryDomainService;
            _overheadCostEstimatesQueryDomainService = overheadCostEstimatesQueryDomainService;
            _directCostEstimateCalculationResultsQueryDomainService =
                directCostEstimateCalculationResultsQueryDomainService;
            _overheadCostEstimateCalculationResultsQueryDomainService =
                overheadCostEstimateCalculationResultsQueryDomainService;

            _codeSetQueryDomainService = codeSetQueryDomainService;
            _resourceScheduleCalculationResultsRepository = resourceScheduleCalculationResultsRepository;
            _currentContext = currentContext;
        }

        /// <summary>
        /// Converts one direct item using lookups the caller has already built, so a batch loads
        /// each repository once. Every lookup uses GetValueOrDefault, so an item with no estimate
        /// or no results still converts, with those parts null. The estimate's results are reached
        /// only through the item result's CostEstimateCalculationResultId, never directly by the
        /// item's CostEstimateId.
        /// </summary>
        public DirectCostScheduleItemClipboardModel ToClipboardModel(Guid projectId, IDirectCostScheduleItem item,
            IDictionary<Guid, IUpdatableCostEstimate> costEstimateById,
            IDictionary<Guid, IDirectCostScheduleItemCalculationResult> itemResultsById,
            IDictionary<Guid, ICostEstimateCalculationResult> costEstimateResultById)
        {
            var costEstimate = costEstimateById.GetValueOrDefault(item.CostEstimateId);
            var itemResults = itemResultsById.GetValueOrDefault(item.Id);
            var costEstimateResults = itemResults != null
                ? costEstimateResultById.GetValueOrDefault(itemResults.CostEstimateCalculationResultId)
                : null;
            // A null quantity is passed as 0. The two labels go to the cost estimate clipboard
            // service with the estimate and its results.
            var clipboardCostEstimate = _costEstimateClipboardDomainService.ToClipboardModel(item.Quantity ?? 0,
                "Direct Cost Schedule",
                "QTY",
                costEstimate,
                costEstimateResults);
            // CostEstimate is attached only when the item's Mode is TextOnly or
            // IsContributingFormula is true; otherwise it stays null although it was built above.
            // LinkedItemNoteIds is copied with ToList and Highlight is turned into a string with
            // GetString. The matrix identifier is copied into a new clipboard object, or left null
            // when the item has none.
            var clipboardModel = new DirectCostScheduleItemClipboardModel
            {
                Id = item.Id,
                LineNumber = item.LineNumber,
                Description = item.Description,
                ItemNumber = item.ItemNumber,
                Quantity = item.Quantity,
                ExcludedFromProject = item.ExcludedFromProject,
                Formula = item.Formula,
                ItemState = item.ItemState,
                ItemType = item.ItemType,
                LockedSellRate = item.LockedSellRate,
                NominationType = item.NominationType,
                NominationValue = item.NominationValue,
                ProvisionalSum = item.ProvisionalSum,
                ResourceId = item.ResourceId,
                MatrixItemIdentifier = item.MatrixItemIdentifier == null
                    ? null
                    : new MatrixItemIdentifierClipboardModel
                    {
                        MatrixName = item.MatrixItemIdentifier.MatrixName,
                        MatrixItemName = item.MatrixItemIdentifier.MatrixItemName
                    },
                Unit = item.Unit,
                CostEstimate = (item.Mode == CostScheduleItemMode.TextOnly ||
                                item.IsContributingFormula)
                    ? clipboardCostEstimate
                    : null,
                ParentId = item.ParentId,
                IsHidden = item.IsHidden,
                EstimatedQuantity = item.EstimatedQuantity,
                Highlight = item.Highlight.GetString(),
                Underline = item.Underline,
                Italics = item.Italics,
                Bold = item.Bold,
                DurationType = item.DurationType,
                Duration = item.Duration,
                LinkedItemNoteIds = item.LinkedItemNoteIds.ToList(),
                UserColumnValues = item.UserColumnValues
            };

            // Referenced defines and the anticipated figures are copied only when item results
            // exist and their ReferencedDefines is not null. In every other case AnticipatedTotal
            // and AnticipatedRate keep the model's defaults.
            if (itemResults?.ReferencedDefines != null)
            {
                // Each define keeps its key and is copied field by field into a new
                // ReferencedDefineClipboardModel, appended to the model's existing collection.
                clipboardModel.ReferencedDefines.AddRange(
                    itemResults.ReferencedDefines.Select(r =>
                        new KeyValuePair<string, ReferencedDefineClipboardModel>(r.Key,
                            new ReferencedDefineClipboardModel
                            {
                                Description = r.Value.Description,
                                Name = r.Value.Name,
                                Reference = r.Value.Reference,
                                Scope = r.Value.Scope,
                                Value = r.Value.Value
                            })
                    )
                );
                clipboardModel.AnticipatedTotal = itemResults.AnticipatedTotal;
                clipboardModel.AnticipatedRate = itemResults.AnticipatedRate.HasValue
                    ? itemResults.AnticipatedRate
                    : null;
            }

            return clipboardModel;
        }

        /// <summary>
        /// Converts one overhead item. Unlike the direct overload, it fetches the cost estimate per
        /// item from the overhead estimates query service using projectId, rather than from
        /// costEstimateById. Its model also has no matrix identifier, hidden flag, nomination or
        /// provisional sum fields.
        /// </summary>
        public OverheadCostScheduleItemClipboardModel ToClipboardModel(Guid projectId, IOverheadCostScheduleItem costScheduleItem,
            IDictionary<Guid, IUpdatableCostEstimate> costEstimateById,
            IDictionary<Guid, IOverheadCostScheduleItemCalculationResult> itemResultsById,
            IDictionary<Guid, ICostEstimateCalculationResult> costEstimateResultById)
        {
            var itemResults = itemResultsById.GetValueOrDefault(costScheduleItem.Id);
            
            var costEstimate =
                _overheadCostEstimatesQueryDomainService.GetCostEstimate(projectId, costScheduleItem.CostEstimateId);
            // Cost estimate results are looked up only when the item has results, through its
            // CostEstimateCalculationResultId. Otherwise null is passed on.
            var costEstimateResults = itemResults != null ? costEstimateResultById.GetValueOrDefault(itemResults.CostEstimateCalculationResultId): null;

            // As in the direct overload, a null quantity becomes 0 for the estimate model.
            var clipboardCostEstimate = _costEstimateClipboardDomainService.ToClipboardModel(costScheduleItem.Quantity ?? 0,
                "Overhead Cost Schedule",
                "QTY",
                costEstimate,
                costEstimateResults);

            // CostEstimate follows the same rule as the direct overload: it is attached only for
            // TextOnly mode or contributing formulas.
            var clipboardModel = new OverheadCostScheduleItemClipboardModel()
            {
                Id = costScheduleItem.Id,
                LineNumber = costScheduleItem.LineNumber,
                Description = costScheduleItem.Description,
                ItemNumber = costScheduleItem.ItemNumber,
                Quantity = costScheduleItem.Quantity,
                ExcludedFromProject = costScheduleItem.ExcludedFromProject,
                Formula = costScheduleItem.Formula,
                ItemState = costScheduleItem.ItemState,
                ItemType = costScheduleItem.ItemType,
                LockedSellRate = costScheduleItem.LockedSellRate,
                ResourceId = costScheduleItem.ResourceId,
                Unit = costScheduleItem.Unit,
                CostEstimate = (costScheduleItem.Mode == CostScheduleItemMode.TextOnly ||
                                costScheduleItem.IsContributingFormula)
                    ? clipboardCostEstimate
                    : null,
                ParentId = costScheduleItem.ParentId,
                EstimatedQuantity = costScheduleItem.EstimatedQuantity,
                Highlight = costScheduleItem.Highlight.GetString(),
                Underline = costScheduleItem.Underline,
                Italics = costScheduleItem.Italics,
                Bold = costScheduleItem.Bold,
                DurationType = costScheduleItem.DurationType,
                Duration = costScheduleItem.Duration,
                LinkedItemNoteIds = costScheduleItem.LinkedItemNoteIds.ToList(),
                UserColumnValues = costScheduleItem.UserColumnValues
            };

            // Same guard as the direct overload: no results, or results without referenced
            // defines, leave defines and anticipated values at their defaults.
            if (itemResults is { ReferencedDefines: not null })
            {
                clipboardModel.ReferencedDefines.AddRange(itemResults.ReferencedDefines.Select(r =>
                    new KeyValuePair<string, ReferencedDefineClipboardModel>(r.Key,
                        new ReferencedDefineClipboardModel
                        {
                            Description = r.Value.Description,
                            Name = r.Value.Name,
                            Reference = r.Value.Reference,
                            Scope = r.Value.Scope,
                            Value = r.Value.Value
                        })));
                clipboardModel.AnticipatedTotal = itemResults.AnticipatedTotal;
                clipboardModel.AnticipatedRate = itemResults.AnticipatedRate;
            }

            return clipboardModel;
        }

        /// <summary>
        /// Selected items are fetched by id from the project's direct schedule. Every later lookup
        /// is built from these found items, not from the ids as passed, except the resource usage
        /// filter below.
        /// </summary>
        public DirectCostScheduleClipboardModel GetDirectCostScheduleItems(Guid projectId, Guid[] costScheduleItemIds)
        {
            var directCostScheduleItems = _directCostScheduleRepository.GetForRead(projectId)
                .ItemsById.TryGetMany(costScheduleItemIds).ToArray();
            // All item results of the project, not only the selected ones. The resource usage
            // filter and the take-off collector narrow them later.
            var directCostScheduleResultItems = _directCostScheduleCalculationResultsRepository
                .GetForRead(projectId).ItemsById.Values;
            // Estimate results are limited to the estimates the selected items point at, which is
            // all the per-item conversion needs.
            var costEstimateResultById = _directCostEstimateCalculationResultsQueryDomainService
                .GetCostEstimateCalculationResultsById(projectId,
                    directCostScheduleItems.Select(item => item.CostEstimateId).ToHashSet());
            // Every direct cost estimate of the project, keyed by id, used only for the per-item
            // conversion.
            var costEstimateById =
                _directCostEstimatesQueryDomainService.GetCostEstimatesById(projectId);
            // The results repository is read again inside the lambda for each item, and its
            // ItemsById serves as the item result lookup.
            var clipboardCostScheduleItems = directCostScheduleItems.Select(directCostScheduleItem =>
                    ToClipboardModel(projectId, directCostScheduleItem, costEstimateById,
                        _directCostScheduleCalculationResultsRepository.GetForRead(projectId).ItemsById,
                        costEstimateResultById))
                .ToList();

            // A second estimate lookup, limited to the selected items' estimate ids, feeds the
            // resource, matrix and take-off collection below.
            var costEstimateIds = directCostScheduleItems.Select(i => i.CostEstimateId).ToHashSet();

            var costEstimatesById = _directCostEstimatesQueryDomainService.GetCostEstimatesById(
                projectId,
                costEstimateIds);
            // Maps every resource id in the project's resource schedule to its name, so ids found
            // on items and estimate lines can be turned into names.
            var resourceNamesById =
                _resourceScheduleRepository.GetForRead(projectId).GetResourceNamesById();

            var resourceNamesUsed =
                GetResourcesNamesReferencedDirectItems(projectId, directCostScheduleItems,
                    resourceNamesById, costEstimatesById);

            // Ids of the found items, used as the schedule item set in the code set request.
            var costScheduleItemIdsArr = directCostScheduleItems.Select(i => i.Id).ToArray();
            // Only items with a quantity contribute matrix identifiers; items without a quantity
            // add none.
            var directCostScheduleIndirectItems = directCostScheduleItems.Where(i => i.Quantity != null).ToArray();
            // Items kept by WithoutNullElements on their own MatrixItemIdentifier contribute that
            // identifier directly.
            var itemsWithNullMatrixItemId = directCostScheduleIndirectItems
                .WithoutNullElements(i => i.MatrixItemIdentifier).ToArray();

            var withNullMatrixItemIdentifiers = itemsWithNullMatrixItemId
                .Select(i => i.MatrixItemIdentifier);
            // The remaining quantity items contribute the identifiers on their cost estimate's
            // lines. Items whose estimate is missing from costEstimatesById are skipped by the
            // ContainsKey check rather than failing at the indexer.
            var withNotNullMatrixItemIdentifiers = directCostScheduleIndirectItems.Except(itemsWithNullMatrixItemId)
                .Where(i => costEstimatesById.ContainsKey(i.CostEstimateId)).SelectMany(
                    i => costEstimatesById[i.CostEstimateId].Lines.Select(j => j.MatrixItemIdentifier));
            // Union merges both sources, and WithoutNullElements with ToHashSet leaves each
            // distinct identifier once before the matrix query.
            var matrixIdentifiersUsed = withNullMatrixItemIdentifiers.Union(withNotNullMatrixItemIdentifiers)
                .WithoutNullElements().ToHashSet();

            // Only the matrices behind the collected identifiers are fetched, each trimmed to the
            // components those identifiers use.
            var matricesUsed = _matricesClipboardDomainService.GetMatricesWithOnlyUsedComponentsForClipboard(projectId,
                matrixIdentifiersUsed.ToList()).ToList();
            // Starts empty and is filled inside GetTakeOffSetClipboardModel. The same instance is
            // placed on the returned model, so the take-off collection must run before the model
            // is built.
            var takeOffResourceDependency = new Dictionary<string, HashSet<string>>();


            // Unlike the filtered lookup above, this holds every estimate result of the project
            // and is used only for take-off collection.
            var costEstimateResultsById = _directCostEstimateCalculationResultsQueryDomainService
                .GetCostEstimateCalculationResultsById(projectId);

            var takeOffSetUsed = GetTakeOffSetClipboardModel(projectId, directCostScheduleItems,
                directCostScheduleResultItems,
                takeOffResourceDependency, costEstimatesById, costEstimateResultsById);
            
            // Note ids come from the converted items' LinkedItemNoteIds, and Distinct leaves each
            // note once.
            var itemNoteIds = clipboardCostScheduleItems.SelectMany(n => n.LinkedItemNoteIds).Distinct().ToArray();
            var itemNotes = GetItemNotesClipboardModel(projectId, itemNoteIds);
            // Resource usage is read from the results of the requested ids; a result with null
            // ResourceUsage contributes an empty array. For example, results listing resources {a,
            // b} and {b, c} give the set {a, b, c}.
            var resourcesUsed = directCostScheduleResultItems
                .Where(i => costScheduleItemIds.Contains(i.Id))
                .SelectMany(i => i.ResourceUsage?.Resources ?? new Guid[]{}).ToHashSet();
            // Gives each used matrix's id the ids of its cost estimate templates, for the code set
            // request.
            var matrixIdToTemplateIds = matricesUsed.ToDictionaryWithCapacity(
                item => item.Id, item => item.CostEstimateTemplates.Select(template => template.Id).ToArray());
            // IsDirect is true here. The same resource set is passed as both ResourceIds and
            // GroupResourceIds.
            var codeScheduleDetails = _codeSetQueryDomainService.GetCodeSetClipboardModel(
                new RequestBase<GetCodeSetAllocationsForCostEstimateLinesRequest>(new GetCodeSetAllocationsForCostEstimateLinesRequest
                {
                    ProjectId = projectId,
                    IsDirect = true,
                    ScheduleItemIds = costScheduleItemIdsArr.ToHashSet(),
                    ResourceIds = resourcesUsed,
                    GroupResourceIds = resourcesUsed,
                    MatrixTemplatesByMatrixId = matrixIdToTemplateIds
                },
                _currentContext));

            // ResourceScheduleDetails is built only for the collected names. User-defined columns
            // are limited to those the found items reference.
            var clipboardModel = new DirectCostScheduleClipboardModel
            {
                CostScheduleItems = clipboardCostScheduleItems.ToArray(),
                ProjectId = projectId,
                ResourceScheduleDetails = GetResourceScheduleClipboardModel(projectId,
                    resourceNamesUsed.ToList()),
                TakeOffSets = takeOffSetUsed,
                ResourceTakeOffReferenceDependencies = takeOffResourceDependency,
                Matrices = matricesUsed,
                ItemNotes = itemNotes,
                CodeScheduleDetails = codeScheduleDetails.ClipboardModel,
                UserDefinedColumns = GetReferencedUserDefinedColumns(projectId, directCostScheduleItems),
            };

            return clipboardModel;
        }

        /// <summary>
        /// Follows the direct method's steps for overhead items. Resource names come from the
        /// general collector, which has no item-level matrix shortcut. Matrix identifiers come only
        /// from estimate lines, and the code set request uses costScheduleItemIds as passed.
        /// </summary>
        public OverheadCostScheduleClipboardModel GetOverheadCostScheduleItems(Guid projectId,
            Guid[] costScheduleItemIds)
        {
            var overheadCostScheduleItems = _overheadCostScheduleRepository.GetForRead(projectId)
                .ItemsById.TryGetMany(costScheduleItemIds).ToArray();
            var overheadCostScheduleResultItems = _overheadCostScheduleCalculationResultsRepository
                .GetForRead(projectId).ItemsById.Values;

            // The item results dictionary is read once here and shared by every per-item
            // conversion.
            var itemResultById = _overheadCostScheduleCalculationResultsRepository.GetForRead(projectId).ItemsById;
            // Every overhead estimate result of the project is passed to each item conversion.
            var costEstimateResultById = _overheadCostEstimateCalculationResultsQueryDomainService
                .GetCostEstimateCalculationResultsById(projectId);
            // Estimates are limited to those the found items reference. The same dictionary drives
            // resource names, matrices and take-offs.
            var costEstimateById = _overheadCostEstimatesQueryDomainService.GetCostEstimatesById(projectId,
                overheadCostScheduleItems.Select(item => item.CostEstimateId).ToHashSet());
            var resourceNamesById =
                _resourceScheduleRepository.GetForRead(projectId).GetResourceNamesById();

            var resourceNamesUsed = GetResourcesNamesReferenced(projectId, overheadCostScheduleItems,
                resourceNamesById, costEstimateById);

            var clipboardCostScheduleItems = overheadCostScheduleItems.Select(overheadCostScheduleItem =>
                    ToClipboardModel(projectId, overheadCostScheduleItem, costEstimateById, itemResultById,
                        costEstimateResultById))
                .ToList();

            // Only items with a quantity and an estimate present in costEstimateById contribute
            // identifiers, taken from that estimate's non-null line identifiers. Duplicates are
            // not removed here before the matrix query.
            var matrixIdentifiersUsed = overheadCostScheduleItems
                .Where(i => i.Quantity != null)
                .Where(i => costEstimateById.ContainsKey(i.CostEstimateId))
                .SelectMany(i => costEstimateById[i.CostEstimateId].Lines
                    .WithoutNullElements(j => j.MatrixItemIdentifier)
                    .Select(j => j.MatrixItemIdentifier))
                .ToList();

            var matricesUsed = _matricesClipboardDomainService.GetMatricesWithOnlyUsedComponentsForClipboard(projectId,
                matrixIdentifiersUsed).ToList();
            // Filled by GetTakeOffSetClipboardModel and placed on the returned model, as on the
            // direct path.
            var takeOffResourceDependency = new Dictionary<string, HashSet<string>>();

            
            // Fetched again for the take-off collection, with the same arguments as the lookup
            // above.
            var costEstimateResultsById = _overheadCostEstimateCalculationResultsQueryDomainService
                .GetCostEstimateCalculationResultsById(projectId);

            var takeOffSetUsed =
                GetTakeOffSetClipboardModel(projectId, overheadCostScheduleItems, overheadCostScheduleResultItems,
                    takeOffResourceDependency, costEstimateById, costEstimateResultsById);
            var itemNoteIds = clipboardCostScheduleItems.SelectMany(n => n.LinkedItemNoteIds).Distinct().ToArray();
            var itemNotes = GetItemNotesClipboardModel(projectId, itemNoteIds);


            // Collected the same way as on the direct path: results of the requested ids, with a
            // null ResourceUsage giving no resources.
            var resourcesUsed = overheadCostScheduleResultItems
                .Where(i => costScheduleItemIds.Contains(i.Id))
                .SelectMany(i=>i.ResourceUsage?.Resources ?? new Guid[]{}).ToHashSet();
            
            var matrixIdToTemplateIds = matricesUsed.ToDictionaryWithCapacity(
                item=>item.Id, item => item.CostEstimateTemplates.Select(template=>template.Id).ToArray());
            // IsDirect is false, and the schedule item set is built from the requested ids rather
            // than from the items found.
            var codeScheduleDetails = _codeSetQueryDomainService.GetCodeSetClipboardModel(new RequestBase<GetCodeSetAllocationsForCostEstimateLinesRequest>(new GetCodeSetAllocationsForCostEstimateLinesRequest
            {
                ProjectId = projectId,
                IsDirect = false,
                ScheduleItemIds = costScheduleItemIds.ToHashSet(),
                ResourceIds = resourcesUsed,
                GroupResourceIds = resourcesUsed,
                MatrixTemplatesByMatrixId = matrixIdToTemplateIds
            }, _currentContext));
            
            var clipboardModel = new OverheadCostScheduleClipboardModel
            {
                CostScheduleItems = clipboardCostScheduleItems.ToArray(),
                ProjectId = projectId,
                ResourceScheduleDetails = GetResourceScheduleClipboardModel(projectId,
                    resourceNamesUsed.ToList()),
                TakeOffSets = takeOffSetUsed,
                ResourceTakeOffReferenceDependencies = takeOffResourceDependency,
                Matrices = matricesUsed,
                ItemNotes = itemNotes,
                CodeScheduleDetails = codeScheduleDetails.ClipboardModel,
                UserDefinedColumns = GetReferencedUserDefinedColumns(projectId, overheadCostScheduleItems),
            };

            return clipboardModel;
        }

        /// <summary>
        /// Collects resource names for direct items. Items without a quantity are skipped. An item
        /// with its own MatrixItemIdentifier contributes only that identifier, and its resource and
        /// estimate are not examined. Other items add their own resource's name and the names of
        /// their estimate lines' resources. The indexer on costEstimatesById requires every
        /// remaining item's estimate to be present.
        /// </summary>
        private HashSet<string> GetResourcesNamesReferencedDirectItems(Guid projectId,
            IDirectCostScheduleItem[] items, IDictionary<Guid, string> resourceNamesById,
            IDictionary<Guid, IUpdatableCostEstimate> costEstimatesById)
        {
            var resourceNames = new HashSet<string>();
            var matrixIdentifiers = new List<MatrixItemIdentifier>();
            items.ForEach(item =>
            {
                if (!item.Quantity.HasValue)
                {
                    return;
                }

                if (item.MatrixItemIdentifier != null)
                {
                    // The early return keeps a matrix-based item's estimate lines out of the
                    // result; their resources arrive only through the matrix query after the loop.
                    matrixIdentifiers.Add(item.MatrixItemIdentifier);
                    return;
                }


                if (item.ResourceId.IsNotNullOrEmpty())
                {
                    // Ids missing from the resource schedule are ignored rather than failing.
                    if (resourceNamesById.TryGetValue(item.ResourceId.Value, out var resourceName))
                    {
                        resourceNames.Add(resourceName);
                    }
                }

                // Throws if the estimate is not in costEstimatesById; the caller builds that
                // lookup from these same items.
                var costEstimate = costEstimatesById[item.CostEstimateId];
                var costEstimateLineResourceIds = costEstimate.Lines.Where(line => line.ResourceId.IsNotNullOrEmpty())
                    .Select(line => line.ResourceId.Value).Distinct().ToHashSet();
                // Example: an item on resource r1 named Labour, whose estimate lines use r1 and r2
                // named Plant, adds Labour and Plant. The HashSet keeps Labour once.
                resourceNames.AddRange(costEstimateLineResourceIds
                    .Where(resourceNamesById.ContainsKey)
                    .Select(id => resourceNamesById[id])
                    .Distinct());

                // Line identifiers are gathered for all items and resolved in a single query
                // below, not one query per item.
                matrixIdentifiers.AddRange(costEstimate.Lines.WithoutNullElements(line => line.MatrixItemIdentifier)
                    .Select(line => line.MatrixItemIdentifier));
            });

            // The matrix query runs only when at least one identifier was gathered.
            if (matrixIdentifiers.Any())
            {
                resourceNames.AddRange(_matrixQueryDomainService.GetResourceNamesUsedBy(projectId,
                    matrixIdentifiers));
            }

            return resourceNames;
        }


        /// <summary>
        /// Same collection as the direct variant without the item-level matrix shortcut, so it
        /// accepts any ICostScheduleItem array. Every item with a quantity must have its estimate
        /// in costEstimatesById, or the indexer throws.
        /// </summary>
        private HashSet<string> GetResourcesNamesReferenced(Guid projectId,
            ICostScheduleItem[] items, IDictionary<Guid, string> resourceNamesById,
            IDictionary<Guid, IUpdatableCostEstimate> costEstimatesById)
        {
            var resourceNames = new HashSet<string>();
            var matrixIdentifiers = new List<MatrixItemIdentifier>();
            items.ForEach(item =>
            {
                if (!item.Quantity.HasValue)
                {
                    return;
                }

                if (item.ResourceId.IsNotNullOrEmpty())
                {
                    if (resourceNamesById.TryGetValue(item.ResourceId.Value, out var resourceName))
                    {
                        resourceNames.Add(resourceName);
                    }
                }

                var costEstimate = costEstimatesById[item.CostEstimateId];
                var costEstimateLineResourceIds = costEstimate.Lines.Where(line => line.ResourceId.IsNotNullOrEmpty())
                    .Select(line => line.ResourceId.Value).Distinct().ToHashSet();
                resourceNames.AddRange(costEstimateLineResourceIds
                    .Where(resourceNamesById.ContainsKey)
                    .Select(id => resourceNamesById[id])
                    .Distinct());

                matrixIdentifiers.AddRange(costEstimate.Lines.WithoutNullElements(line => line.MatrixItemIdentifier)
                    .Select(line => line.MatrixItemIdentifier));
            });

            if (matrixIdentifiers.Any())
            {
                resourceNames.AddRange(_matrixQueryDomainService.GetResourceNamesUsedBy(projectId,
                    matrixIdentifiers));
            }

            return resourceNames;
        }

        /// <summary>
        /// Returns an empty model without reading the repository when there are no ids. Otherwise
        /// NotesById holds every project note whose id is listed. Ids with no matching note are
        /// simply absent.
        /// </summary>
        private ItemNotesClipboardModel GetItemNotesClipboardModel(Guid projectId, Guid[] itemNoteIds)
        {
            var model = new ItemNotesClipboardModel();

            if (itemNoteIds.None())
                return model;

            var notes = _itemNotesRepository.GetForRead(projectId).Notes.Where(n => itemNoteIds.Contains(n.Id));
            model.NotesById = notes.ToDictionaryWithCapacity(k => k.Id, v => _itemNoteClipboardDomainService.ToClipboardModel(v));

            return model;
        }

        /// <summary>
        /// Works out which take-off sets the items depend on and converts each one found. Names
        /// come from item defines scoped as TakeOffDefine, from the item's cost estimate line
        /// results, from the matrices used and from the resources used. Each name is the part
        /// before the first dot of the define's name, so a define named Slab.Area points to the set
        /// Slab. It also fills takeOffResourceDependency through the resource query.
        /// </summary>
        private List<TakeOffSetClipboardModel> GetTakeOffSetClipboardModel(Guid projectId,
            IEnumerable<ICostScheduleItem> items, IEnumerable<ICostScheduleItemCalculationResult> itemResults,
            Dictionary<string, HashSet<string>> takeOffResourceDependency,
            IDictionary<Guid, IUpdatableCostEstimate> costEstimatesById,
            IDictionary<Guid, ICostEstimateCalculationResult> costEstimateResultsById)
        {
            var models = new List<TakeOffSetClipboardModel>();
            var takeOffReferences = new HashSet<string>();
            // Take-off sets are keyed by ReferenceName, the same form the collected names take.
            var takeOffLookup =
                _takeOffSetRepository.GetForRead(projectId).Items.ToDictionaryWithCapacity(i => i.ReferenceName);
            // Item results are keyed by their Id, which matches the schedule item's Id.
            var resultLookup = itemResults.ToDictionaryWithCapacity(i => i.Id);
            var matrixItemsUsed = new HashSet<MatrixItemIdentifier>();
            var resources = _resourceScheduleCalculationResultsRepository.GetForRead(projectId).ItemsById.Values;
            var updatableResources = _resourceScheduleRepository.GetForRead(projectId).ItemsById.Values;
            var resourcesUsed = new HashSet<Guid>();
            items.ForEach(item =>
            {
                // An item with no calculation result adds nothing at all, not even its resource or
                // matrix identifier.
                if (!resultLookup.TryGetValue(item.Id, out var itemResult))
                {
                    return;
                }
                //Extract Resources and matrices from cost estimates if any
                if (costEstimatesById.TryGetValue(item.CostEstimateId, out var costEstimateById))
                {
                    // Line resource ids are merged with the resources recorded in the item
                    // result's CostEstimateResourceUsage. Resources reached only through
                    // calculation still lead to their take-off sets.
                    resourcesUsed.AddRange(costEstimateById.Lines
                        .Where(l => l.ResourceId.IsNotNullOrEmpty()).Select(l => l.ResourceId!.Value)
                        .Union(itemResult.CostEstimateResourceUsage.Resources).ToHashSet());
                    matrixItemsUsed.AddRange(costEstimateById.Lines.WithoutNullElements(l => l.MatrixItemIdentifier)
                        .Select(l => l.MatrixItemIdentifier));
                }

                if (item.ResourceId.IsNotNullOrEmpty())
                {
                    resourcesUsed.Add(item.ResourceId.Value);
                }

                takeOffReferences.AddRange(itemResult.ReferencedDefines
                    .Values.Where(r => r.Scope == DefinedValueType.TakeOffDefine).Select(r => r.Name.Split('.')[0]));
                // Only items implementing IHaveAMatrixIdentifier can add a matrix identifier of
                // their own.
                if (item is IHaveAMatrixIdentifier haveMatrixType && haveMatrixType.MatrixItemIdentifier != null)
                {
                    matrixItemsUsed.Add(haveMatrixType.MatrixItemIdentifier);
                }

                // Estimate line defines are read only when the item result's estimate result is in
                // the lookup; otherwise this item's processing ends here.
                if (!costEstimateResultsById.TryGetValue(itemResult.CostEstimateCalculationResultId,
                        out var costEstimateResult)) return;
                takeOffReferences.AddRange(costEstimateResult.LineResults
                    .SelectMany(r => r.ReferencedDefines.Values)
                    .Where(r => r.Scope == DefinedValueType.TakeOffDefine).Select(r => r.Name.Split('.')[0]));
            });

            // Matrix take-off names come from one query over all matrix identifiers collected in
            // the loop.
            takeOffReferences.AddRange(
                _matrixQueryDomainService.GetTakeOffReferenceName(projectId, matrixItemsUsed.ToList()));
            var context = new ResourceLookupContext(updatableResources, resources);
            // Besides returning names, this call is what fills takeOffResourceDependency. The
            // lookup context combines the project's resources with their calculation results.
            takeOffReferences.AddRange(_resourcesQueryDomainService.GetTakeOffReferenceNames(projectId, resourcesUsed,
                context, takeOffResourceDependency));
            // A name with no matching set is skipped. Because takeOffReferences is a HashSet, each
            // set is converted once even when several sources name it.
            takeOffReferences.ForEach(name =>
            {
                if (!takeOffLookup.TryGetValue(name, out var takeOffSet))
                {
                    return;
                }

                models.Add(_takeOffClipboardDomainService.ToClipboardModel(takeOffSet));
            });
            return models;
        }

        /// <summary>
        /// A null list means every resource name in the project's schedule, while an empty list
        /// asks for none. The returned object copies Resources, Templates, UserDefinedColumns and
        /// CarbonProfiles from the nested details and CodeScheduleDetails from the top level of the
        /// query result.
        /// </summary>
        protected internal ResourceScheduleDetailsClipboardModel GetResourceScheduleClipboardModel(Guid projectId,
            List<string> resourceNames = null)
        {
            if (resourceNames == null)
            {
                resourceNames = _resourceScheduleRepository.GetForRead(projectId).ItemsById.Values.Select(r => r.Name)
                    .ToList();
            }

            var resourceScheduleClipboardModel = _resourcesQueryDomainService.GetResourcesForClipboard(projectId,
                resourceNames);
            return new ResourceScheduleDetailsClipboardModel
            {
                Resources = resourceScheduleClipboardModel.ResourceScheduleDetails.Resources,
                Templates = resourceScheduleClipboardModel.ResourceScheduleDetails.Templates,
                CodeScheduleDetails = resourceScheduleClipboardModel.CodeScheduleDetails,
                UserDefinedColumns = resourceScheduleClipboardModel.ResourceScheduleDetails.UserDefinedColumns,
                CarbonProfiles = resourceScheduleClipboardModel.ResourceScheduleDetails.CarbonProfiles
            };
        }

        /// <summary>
        /// Only resources that are IBaseResource and have a ResourceTemplateId contribute.
        /// Duplicate template ids are passed on as they are.
        /// </summary>
        protected internal List<ResourceTemplateClipboardModel> GetTemplates(Guid projectId,
            IEnumerable<IUpdatableResource> resources)
        {
            var resourceTemplateIds = resources
                .Where(r => r is IBaseResource && ((IBaseResource)r).ResourceTemplateId.HasValue)
                .Select(r => ((IBaseResource)r).ResourceTemplateId.Value).ToList();

            return _resourcesQueryDomainService.GetTemplates(projectId, resourceTemplateIds);
        }

        /// <summary>
        /// Returns an empty list when the project, its ProjectUserColumns or its
        /// ScheduleUserColumns is null. Otherwise the shared extractor picks the columns the items
        /// reference.
        /// </summary>
        private List<UserDefinedColumnClipboardModel> GetReferencedUserDefinedColumns(Guid projectId,
            IEnumerable<IReferenceUserDefinedColumns> scheduleItems)
        {
            var columns = _projectRepository.GetForRead(projectId)
                ?.ProjectUserColumns?.ScheduleUserColumns;
            if (columns == null)
                return new List<UserDefinedColumnClipboardModel>();
            
            return ExtractUserDefinedColumnsForClipboard.Execute(columns, scheduleItems);
        }
    }
}
