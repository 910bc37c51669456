/*
 * Builds the direct cost estimate report for the project named in the request's current context.
 * It loads the project's direct cost schedule items, their calculation results, the resources and
 * the resource calculation results. It then gathers every matrix item identifier referenced either
 * directly by a schedule item or by a line of that item's cost estimate. One
 * ResourceUsageCalculator is built from the resource results and shared by the mapping services
 * that produce the report's items, resources and used matrix items, so all three sections see the
 * same usage figures. The constructor only stores the collaborators these steps call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.Calculators;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Analysis;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.Domain.Services.Dtos.Reports;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.ItemNotes;
using Calretec.ExpertEstimation.Dtos.ItemNotes.Query;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.Dtos.Reports.Query;
using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Helpers;

namespace Calretec.ExpertEstimation.Domain.Services
{
    public partial class ReportDomainService : DomainService, IReportDomainService
    {
        /// <summary>
        /// Collaborators are assigned once in the constructor and are never reassigned, so one
        /// service instance always works through the same repositories and mapping services.
        /// </summary>
        private readonly IProjectRepository _projectRepository;
        private readonly IProjectMessagesQueryDomainService _projectMessagesQueryDomainService;
        private readonly IResourceScheduleRepository _resourceScheduleRepository;
        private readonly IResourceDtoDomainService _resourceDtoDomainService;
        private readonly ICodeSetAllocationsRepository _codeSetAllocationsRepository;
        private readonly ICodeSetRepository _codeSetRepository;
        private readonly ICodesForCodeSetItemSummaryReportDtoDomainService _codesForCodeSetItemSummaryReportDtoDomainService;
        private readonly ICodeSetResourceReportDtoDomainService _codeSetResourceReportDtoDomainService;
        private readonly ICodeAllocationCalculatorDomainService _codeAllocationCalculatorDomainService;
        private readonly IItemResourceUnitAnalysisReportItemDtoDomainService _itemResourceUnitAnalysisReportItemDtoDomainService;
        private readonly IDirectCostScheduleItemSpreadResultsDtoDomainService _directCostScheduleItemSpreadResultsDtoDomainService;
        private readonly IMatrixItemReportDtoDomainService _matrixItemReportDtoDomainService;
        private readonly IProjectSummaryReportDtoDomainService _projectSummaryReportDtoDomainService;
        private readonly IProjectSummaryAnalysisDomainService _projectSummaryAnalysisDomainService;
        private readonly IDirectCostEstimatesQueryDomainService _directCostEstimatesQueryDomainService;
        private readonly IOverheadCostEstimatesQueryDomainService _overheadCostEstimatesQueryDomainService;
        private readonly ICashFlowScenarioQueryDomainService _cashFlowScenarioQueryDomainService;
        private readonly IEscalationItemResultsRepository _escalationItemResultsRepository;
        private readonly IDirectCostScheduleRepository _directCostScheduleRepository;
        private readonly IDirectCostScheduleCalculationResultsRepository _directCostScheduleCalculationResultsRepository;
        private readonly IResourceScheduleCalculationResultsRepository _resourceScheduleCalculationResultsRepository;
        private readonly IEstimatedCostsRepository _estimatedCostsRepository;
        private readonly IResourceReportDtoDomainService _resourceReportDtoDomainService;
        private readonly ICostScheduleItemReportDtoDomainService _costScheduleItemReportDtoDomainService;
        private readonly IOverheadCostScheduleRepository _overheadCostScheduleRepository;
        private readonly IOverheadCostScheduleCalculationResultsRepository _overheadCostScheduleCalculationResultsRepository;
        private readonly IResourceUsageReportDtoDomainService _resourceUsageReportDtoDomainService;
        private readonly ICostSummaryItemReportDtoDomainService _costSummaryItemReportDtoDomainService;
        private readonly ISubmissionScheduleItemReportDtoService _submissionScheduleItemReportDtoService;
        private readonly ICodeReportDtoDomainService _codeReportDtoDomainService;
        private readonly IMarginResultsRepository _marginResultsRepository;
        private readonly IMarginSettingsRepository _marginSettingsRepository;
        private readonly ISpreadResultsRepository _spreadResultsRepository;
        private readonly ICarbonProfileRepository _carbonProfileRepository;
        private readonly IItemNotesRepository _itemNotesRepository;
        private readonly IItemNotesDtoDomainService _itemNotesDtoDomainService;

        /// <summary>
        /// Each parameter is copied into its field by one tuple assignment, so field and parameter
        /// must sit at the same position in both tuples. Adding a dependency means adding it to the
        /// parameter list and to both tuples at matching positions. No argument is checked for
        /// null: a null collaborator is stored as given and fails only when a report method first
        /// uses it.
        /// </summary>
        public ReportDomainService(
            IProjectRepository projectRepository,
            IProjectMessagesQueryDomainService projectMessagesQueryDomainService,
            IResourceScheduleRepository resourceScheduleRepository,
            IDirectCostScheduleRepository directCostScheduleRepository,
            IDirectCostScheduleCalculationResultsRepository directCostScheduleCalculationResultsRepository,
            IResourceScheduleCalculationResultsRepository resourceScheduleCalculationResultsRepository,
            IEstimatedCostsRepository estimatedCostsRepository,
            IResourceReportDtoDomainService resourceReportDtoDomainService,
            ICostScheduleItemReportDtoDomainService costScheduleItemReportDtoDomainService,
            IOverheadCostScheduleRepository overheadCostScheduleRepository,
            IOverheadCostScheduleCalculationResultsRepository overheadCostScheduleCalculationResultsRepository,
            IResourceUsageReportDtoDomainService resourceUsageReportDtoDomainService,
            ICostSummaryItemReportDtoDomainService costSummaryItemReportDtoDomainService,
            ISubmissionScheduleItemReportDtoService submissionScheduleItemReportDtoService,
            ICodeReportDtoDomainService codeReportDtoDomainService,
            IMarginResultsRepository marginResultsRepository,
            IMarginSettingsRepository marginSettingsRepository,
            ISpreadResultsRepository spreadResultsRepository,
            IResourceDtoDomainService resourceDtoDomainService,
            ICodeSetAllocationsRepository codeSetAllocationsRepository,
            ICodeSetRepository codeSetRepository,
            ICodesForCodeSetItemSummaryReportDtoDomainService codesForCodeSetItemSummaryReportDtoDomainService,
            ICodeSetResourceReportDtoDomainService codeSetResourceReportDtoDomainService,
            ICodeAllocationCalculatorDomainService codeAllocationCalculatorDomainService,
            IItemResourceUnitAnalysisReportItemDtoDomainService itemResourceUnitAnalysisReportItemDtoDomainService,
            IDirectCostScheduleItemSpreadResultsDtoDomainService directCostScheduleItemSpreadResultsDtoDomainService,
            IMatrixItemReportDtoDomainService matrixItemReportDtoDomainService,
            IProjectSummaryReportDtoDomainService projectSummaryReportDtoDomainService,
            IProjectSummaryAnalysisDomainService projectSummaryAnalysisDomainService,
            IDirectCostEstimatesQueryDomainService directCostEstimatesQueryDomainService,
            IOverheadCostEstimatesQueryDomainService overheadCostEstimatesQueryDomainService,
            ICashFlowScenarioQueryDomainService cashFlowScenarioQueryDomainService,
            IEscalationItemResultsRepository escalationItemResultsRepository,
            ICarbonProfileRepository carbonProfileRepository,
            IItemNotesRepository itemNotesRepository,
            IItemNotesDtoDomainService itemNotesDtoDomainService)
        {
            (_projectRepository, _projectMessagesQueryDomainService, _resourceScheduleRepository,
                _directCostScheduleRepository, _directCostScheduleCalculationResultsRepository,
                _resourceScheduleCalculationResultsRepository, _estimatedCostsRepository, _resourceReportDtoDomainService,
                _costScheduleItemReportDtoDomainService, _overheadCostScheduleRepository,
                _overheadCostScheduleCalculationResultsRepository, _resourceUsageReportDtoDomainService,
                _costSummaryItemReportDtoDomainService, _submissionScheduleItemReportDtoService,
                _codeReportDtoDomainService, _marginResultsRepository, _marginSettingsRepository,
                _spreadResultsRepository, _resourceDtoDomainService, _codeSetAllocationsRepository,
                _codeSetRepository, _codesForCodeSetItemSummaryReportDtoDomainService,
                _codeSetResourceReportDtoDomainService, _codeAllocationCalculatorDomainService,
                _itemResourceUnitAnalysisReportItemDtoDomainService, _directCostScheduleItemSpreadResultsDtoDomainService,
                _matrixItemReportDtoDomainService, _projectSummaryReportDtoDomainService,
                _projectSummaryAnalysisDomainService, _directCostEstimatesQueryDomainService,
                _overheadCostEstimatesQueryDomainService, _cashFlowScenarioQueryDomainService,
                _escalationItemResultsRepository, _carbonProfileRepository, _itemNotesRepository,
                _itemNotesDtoDomainService) = (
                    projectRepository, projectMessagesQueryDomainService, resourceScheduleRepository,
                    directCostScheduleRepository, directCostScheduleCalculationResultsRepository,
                    resourceScheduleCalculationResultsRepository, estimatedCostsRepository, resourceReportDtoDomainService,
                    costScheduleItemReportDtoDomainService, overheadCostScheduleRepository,
                    overheadCostScheduleCalculationResultsRepository, resourceUsageReportDtoDomainService,
                    costSummaryItemReportDtoDomainService, submissionScheduleItemReportDtoService,
                    codeReportDtoDomainService, marginResultsRepository, marginSettingsRepository,
                    spreadResultsRepository, resourceDtoDomainService, codeSetAllocationsRepository,
                    codeSetRepository, codesForCodeSetItemSummaryReportDtoDomainService,
                    codeSetResourceReportDtoDomainService, codeAllocationCalculatorDomainService,
                    itemResourceUnitAnalysisReportItemDtoDomainService, directCostScheduleItemSpreadResultsDtoDomainService,
                    matrixItemReportDtoDomainService, projectSummaryReportDtoDomainService,
                    projectSummaryAnalysisDomainService, directCostEstimatesQueryDomainService,
                    overheadCostEstimatesQueryDomainService, cashFlowScenarioQueryDomainService,
                    escalationItemResultsRepository, carbonProfileRepository, itemNotesRepository,
                    itemNotesDtoDomainService);
        }

        /// <summary>
        /// Collects the schedule items, calculation results, resources, messages, cost estimates,
        /// user columns and item notes for one project, then hands them to the mapping services. Of
        /// the request body, only FormattingSettings is read, and it is passed to each mapping
        /// call.
        /// </summary>
        public GetDirectCostEstimateReportResponse GetDirectCostEstimateReport(RequestBase<GetDirectCostEstimateReportRequest> request)
        {
            // The project comes from the caller's context, not from the request payload, so every
            // repository read below is scoped to that one project.
            var projectId = request.CurrentContext.ProjectId;

            // The item values are copied into an array because they are enumerated more than once:
            // once for direct identifiers, once for cost estimate lines, and again when items are
            // mapped.
            var directCostScheduleItems =
                _directCostScheduleRepository.GetForRead(projectId, false).ItemsById.Values.ToArray();

            var directCostScheduleItemCalculationResults = _directCostScheduleCalculationResultsRepository
                .GetForRead(projectId, false).ItemsById.Values
                .ToArray();

            // The resources are typed as IUpdatableResource so the same array can go to the
            // resource DTO mapping and also be cast to IResource for the lookup dictionary below.
            var resources = _resourceScheduleRepository
                .GetForRead(projectId, false).ItemsById.Values
                .ToArray<IUpdatableResource>();

            // These results are kept as IResourceCalculationResult for the resource DTO mapping.
            // Only those that are also IBaseResourceCalculationResult reach the usage calculator,
            // because OfType drops the others without error.
            var resourceCalcs = _resourceScheduleCalculationResultsRepository
                .GetForRead(projectId, false).ItemsById.Values
                .ToArray<IResourceCalculationResult>();

            var messages = GetProjectMessages(projectId);

            // The lookup is keyed by cost estimate id. The matrix identifier query below indexes
            // into it, so it must be filled before that query runs.
            var costEstimatesById = _directCostEstimatesQueryDomainService.GetCostEstimatesById(projectId, false);

            // Schedule items whose MatrixItemIdentifier is null are filtered out first, so this
            // array holds only real identifiers taken straight from the items.
            var matrixItemIdentifiersThatResourcesAreUsedBy =
                directCostScheduleItems
                    .WithoutNullElements(directCostScheduleItem => directCostScheduleItem.MatrixItemIdentifier)
                    .Select(i => i.MatrixItemIdentifier)
                    .ToArray();
            
            // The Where filter passes an item only when its CostEstimateId is in the lookup and at
            // least one line has an identifier, so the indexer in SelectMany cannot throw
            // KeyNotFoundException. The filter does not pass on which lines qualified, so lines
            // with null identifiers are removed again here.
            var matrixItemIdentifiersUsedByLinesInCostEstimatesForTheDirectCostScheduleItems =
                directCostScheduleItems
                    .Where(i => ItemHasCostEstimateLineMatrixItemIdentifiers(i, costEstimatesById))
                    .SelectMany(i => costEstimatesById[i.CostEstimateId]
                        .Lines
                        .WithoutNullElements(l => l.MatrixItemIdentifier)
                        .Select(l => l.MatrixItemIdentifier)
                    )
                    .ToArray();
            
            // Union removes duplicates using the identifier type's default equality. For example,
            // if an item references X and its estimate lines reference X and Y, the result is X,
            // Y. The query is deferred, so it runs only when MapUsedMatrixItems enumerates it.
            var matrixItemIdentifiers = matrixItemIdentifiersThatResourcesAreUsedBy
                .Union(matrixItemIdentifiersUsedByLinesInCostEstimatesForTheDirectCostScheduleItems);
                
            
            // The calculator is built once so that item, resource and matrix item mappings all
            // draw usage from the same set of calculation results.
            ResourceUsageCalculator
                resourceUsageCalculator = new ResourceUsageCalculator(resourceCalcs.OfType<IBaseResourceCalculationResult>());

            // Resources are keyed by Id so the item and matrix item mappings can look up a
            // resource without scanning the array.
            var resourcesById = resources
                .Cast<IResource>()
                .ToDictionaryWithCapacity(k => k.Id);

            // The project is read again only for its schedule user columns. Each column's Id,
            // Name, Reference and Description is copied into a report column DTO, and the report
            // lists these as its known user-defined columns.
            var userDefinedReferences = _projectRepository.GetForRead(projectId, false).ProjectUserColumns
                .ScheduleUserColumns
                .Select(udc => new CostEstimatesReportUserDefinedColumnDto()
                {
                    Id = udc.Id,
                    Name = udc.Name,
                    Reference = udc.Reference,
                    Description = udc.Description
                }).ToList();

            // The notes are looked up by item and passed only to the schedule item mapping, so
            // notes appear only on report items.
            var itemNotesById = GetItemNotesById(projectId);

            // Each mapped section is turned into a list here, so all deferred queries, including
            // the matrix identifier union, run before the response is returned. ResourceTypes is
            // taken from a fixed constant list, not from the project's resources.
            var reportDto = new CostEstimatesReportDto(messages, GetProjectTenderNumber(projectId))
            {
                Items = _costScheduleItemReportDtoDomainService.MapCostScheduleItems(projectId, directCostScheduleItems,
                    directCostScheduleItemCalculationResults, resourceUsageCalculator, resourcesById, request.Request.FormattingSettings, itemNotesById).ToList(),
                ResourceTypes = CommonConstants.NonGroupResourceTypes.ToList(),
                Resources = _resourceReportDtoDomainService.CreateDtos(projectId, resources, resourceCalcs, resourceUsageCalculator, request.Request.FormattingSettings).ToList(),
                UsedMatrixItems = _matrixItemReportDtoDomainService.MapUsedMatrixItems(projectId,
                    matrixItemIdentifiers, resourceUsageCalculator, resourcesById, request.Request.FormattingSettings).ToList(),
                KnownUserDefinedColumns = userDefinedReferences
            };

            // The response only wraps the assembled DTO. Any failure in the mapping calls above
            // surfaces before this point.
            return new GetDirectCostEstimateReportResponse()
            {
                ReportDto = reportDto
            };
        }


        /// <summary>
        /// Returns true only when the item is not null, its CostEstimateId is in the lookup, and
        /// that estimate has at least one line with a non-null MatrixItemIdentifier. For example,
        /// an estimate whose lines have identifiers null and Y gives true, and one whose lines all
        /// have null gives false. The report query relies on this before it indexes the dictionary.
        /// </summary>
        public bool ItemHasCostEstimateLineMatrixItemIdentifiers(ICostScheduleItem item,
            IDictionary<Guid, IUpdatableCostEstimate> costEstimatesById)
        {
            // A null item gives false, so a null entry in the schedule item array is skipped by
            // the report query instead of being dereferenced.
            if(item == null)
                return false;
            
            //costEstimatesById is based on the cost estimate Ids on the direct cost schedule items
            //so not having the cost estimate entry in the dictionary would be an error in the persisted data
            if(!costEstimatesById.TryGetValue(item.CostEstimateId, out var ce))
                return false;

            // An estimate with no lines gives false, and the per-line check is skipped.
            if (!ce.Lines
                    .IsNullOrEmpty())
            {
                // One line with an identifier is enough. The caller still filters out the
                // null-identifier lines itself.
                return ce.Lines.Any(l => l.MatrixItemIdentifier != null);
            }
            // This is reached only when the estimate has no lines to inspect.
            return false;

        }
    }
}
