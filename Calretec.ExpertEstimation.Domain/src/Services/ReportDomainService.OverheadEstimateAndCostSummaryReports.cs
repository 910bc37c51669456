/*
 * Builds three project reports: the overhead cost estimate report and the direct and overhead cost
 * summary reports. Each public method takes the project id from the request's current context and
 * loads that project's data from read repositories: schedule items, their calculation results,
 * resource calculation results, project messages and the tender number. It wraps the resource
 * results in a ResourceUsageCalculator and passes everything to mapping domain services, which
 * return the report DTOs. The two summary methods follow the same steps; they differ only in which
 * schedule repositories they read and which estimated-cost total the resource usage mapping
 * selects.
 */
namespace Calretec.ExpertEstimation.Domain.Services
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Calculations.CalculatedEntities;
    using Calculations.Calculators;
    using Domain.Entities.CarbonProfileAggregate;
    using Domain.Entities.EstimatedCostsAggregate;
    using Domain.Entities.ItemNotesAggregate;
    using Domain.Entities.OverheadCostScheduleCalculationResultsAggregate;
    using Domain.Entities.ProjectAggregate;
    using Domain.Interfaces;
    using Domain.Repositories;
    using Domain.Services.Dtos;
    using Domain.Services.Query;
    using ExpertEstimation.Constants;
    using ExpertEstimation.Dtos;
    using ExpertEstimation.Dtos.ItemNotes;
    using ExpertEstimation.Dtos.Matrices;
    using ExpertEstimation.Dtos.Projects;
    using ExpertEstimation.Dtos.Reports;
    using ExpertEstimation.Dtos.Reports.Query;
    using Entities.CostSchedule;
    using Entities.DirectCostScheduleAggregate;
    using Entities.DirectCostScheduleCalculationResultsAggregate;
    using Entities.OverheadCostScheduleAggregate;
    using Entities.ResourceScheduleAggregate;
    using Entities.ResourceScheduleCalculationResultsAggregate;
    using ExpertEstimation.Extensions;
    using ExpertEstimation.Interfaces;
    using Newtonsoft.Json;

    public partial class ReportDomainService
        : DomainService,
            IReportDomainService
    {
        /// <summary>
        /// Builds the overhead estimate report from overhead items and their results, resources,
        /// the matrix items used by cost estimate lines, item notes and the project's schedule user
        /// columns, all formatted with the request's FormattingSettings.
        /// </summary>
        public GetOverheadCostEstimateReportResponse GetOverheadCostEstimateReport(RequestBase<GetOverheadCostEstimateReportRequest> request)
        {
            var projectId = request.CurrentContext.ProjectId;
            var overheadItems = _overheadCostScheduleRepository.GetForRead(projectId).ItemsById.Values.ToArray();
            var overheadItemResults = _overheadCostScheduleCalculationResultsRepository.GetForRead(projectId).ItemsById.Values.ToArray();
            var resources = _resourceScheduleRepository.GetForRead(projectId).ItemsById.Values.ToArray();
            var resourceItemResults = _resourceScheduleCalculationResultsRepository.GetForRead(projectId).ItemsById.Values.ToArray();
            var projectMessages = GetProjectMessages(projectId);
            var costEstimatesById = _overheadCostEstimatesQueryDomainService.GetCostEstimatesById(projectId);

            // The Where runs first so that the indexer costEstimatesById[i.CostEstimateId] is
            // reached only for items that ItemHasCostEstimateLineMatrixItemIdentifiers accepts.
            // Lines with a null MatrixItemIdentifier are dropped, which is what lets the
            // null-forgiving operator hold. Duplicates are kept: if two lines point to the same
            // matrix item, both identifiers reach MapUsedMatrixItems.
            var usedMatrixItems = overheadItems
                .Where(i => ItemHasCostEstimateLineMatrixItemIdentifiers(i, costEstimatesById))
                .SelectMany(
                    i => costEstimatesById[i.CostEstimateId].Lines.WithoutNullElements(l => l.MatrixItemIdentifier)
                        .Select(l => l.MatrixItemIdentifier!))
                .ToArray();
            // A single calculator is shared by the item, resource and matrix-item mappings, so all
            // three report sections work from the same usage figures. OfType skips any result that
            // does not implement IBaseResourceCalculationResult.
            var resourceUsageCalculator = new ResourceUsageCalculator(resourceItemResults.OfType<IBaseResourceCalculationResult>());
            var resourcesById = resources.Cast<IResource>().ToDictionaryWithCapacity(k => k.Id);
            var costScheduleItemReportDtos = _costScheduleItemReportDtoDomainService.MapCostScheduleItems(
                projectId,
                overheadItems,
                overheadItemResults,
                resourceUsageCalculator,
                resourcesById,
                request.Request.FormattingSettings,
                GetItemNotesById(projectId));
            var resourceForReportDtos = _resourceReportDtoDomainService.CreateDtos(
                projectId,
                resources,
                resourceItemResults,
                resourceUsageCalculator,
                request.Request.FormattingSettings).ToList();
            // A new list is built from the constant, so changes to the DTO's ResourceTypes leave
            // CommonConstants unchanged.
            var resourceTypes = CommonConstants.NonGroupResourceTypes.ToList();
            var usedMatrixItemsDtos = _matrixItemReportDtoDomainService.MapUsedMatrixItems(
                projectId,
                usedMatrixItems,
                resourceUsageCalculator,
                resourcesById,
                request.Request.FormattingSettings).ToList();

            // Every schedule user column of the project is copied into the report, whether or not
            // any item uses it, so the report can label all columns by Id, Name, Reference and
            // Description.
            var projectUdcs = _projectRepository.GetForRead(projectId).ProjectUserColumns.ScheduleUserColumns;
            var knownUserDefinedColumns = projectUdcs.Select(udc => new CostEstimatesReportUserDefinedColumnDto
            {
                Id = udc.Id,
                Name = udc.Name,
                Reference = udc.Reference,
                Description = udc.Description
            })
            .ToList();

            var reportDto = new CostEstimatesReportDto(projectMessages, GetProjectTenderNumber(projectId))
            {
                Items = costScheduleItemReportDtos.ToList(),
                ResourceTypes = resourceTypes,
                Resources = resourceForReportDtos,
                UsedMatrixItems = usedMatrixItemsDtos,
                KnownUserDefinedColumns = knownUserDefinedColumns
            };

            return new GetOverheadCostEstimateReportResponse() { ReportDto = reportDto };
        }

        /// <summary>
        /// Converts every note of the project to its DTO and keys it by note id, so the item
        /// mapping can look notes up. If two notes share an id, ToDictionary throws
        /// ArgumentException.
        /// </summary>
        private Dictionary<Guid, ItemNoteDto> GetItemNotesById(Guid projectId)
        {
            return _itemNotesRepository.GetForRead(projectId).Notes.ToDictionary(n => n.Id, n => _itemNotesDtoDomainService.ConvertToDto(n));
        }

        /// <summary>
        /// Loads the project again on each call and returns TenderNumber unchanged; each report
        /// constructor takes it together with the project messages.
        /// </summary>
        private string GetProjectTenderNumber(Guid projectId)
        {
            var project = this._projectRepository.GetForRead(projectId);

            return project.TenderNumber;
        }

        /// <summary>
        /// Builds the direct cost summary. The user column names are keyed by column id, passed to
        /// the item mapping and also stored on the DTO. The selector c =&gt; c.DirectTotal tells
        /// the resource usage mapping to compare usage against the direct total of the project's
        /// estimated costs.
        /// </summary>
        public GetDirectCostSummaryReportResponse GetDirectCostSummaryReport(RequestBase<GetDirectCostSummaryReportRequest> request)
        {
            var projectId = request.CurrentContext.ProjectId;
            var items = _directCostScheduleRepository.GetForRead(projectId).ItemsById.Values;
            var itemResults = _directCostScheduleCalculationResultsRepository.GetForRead(projectId);
            // itemResult is the same object as itemResults; both names refer to the loaded
            // calculation results aggregate.
            var itemResult = itemResults;
            var estimatedCosts = _estimatedCostsRepository.GetForRead(projectId).ProjectEstimatedCosts;
            var projectMessages = GetProjectMessages(projectId);
            var resourceItemResults = _resourceScheduleCalculationResultsRepository.GetForRead(projectId).ItemsById.Values;
            var projectUdcs = _projectRepository.GetForRead(projectId).ProjectUserColumns.ScheduleUserColumns;
            var userDefinedColumns = projectUdcs.ToDictionaryWithCapacity(k => k.Id, v => v.Name);
            // The carbon profiles are reduced to factors by GetCarbonFactors and stored on the DTO
            // unchanged.
            var carbonProfiles = _carbonProfileRepository.GetForRead(projectId);
            var carbonFactors = GetCarbonFactors(carbonProfiles);
            var resourceUsageCalculator = new ResourceUsageCalculator(resourceItemResults.OfType<IBaseResourceCalculationResult>());

            var reportDto = new CostSummaryReportDto(projectMessages, GetProjectTenderNumber(projectId))
            {
                Items = _costSummaryItemReportDtoDomainService.MapCostSummaryItems(
                        projectId,
                        items,
                        itemResult.ItemsById.Values,
                        resourceUsageCalculator,
                        userDefinedColumns,
                        request.Request.FormattingSettings)
                    .ToList(),
                ResourceUsage = _resourceUsageReportDtoDomainService.Map(
                    itemResult.ResourceUsage,
                    estimatedCosts,
                    c => c.DirectTotal),
                DirectTotal = itemResult.Total,
                ResourceTypes = CommonConstants.NonGroupResourceTypes.ToList(),
                UserDefinedColumns = userDefinedColumns,
                CarbonFactors = carbonFactors
            };

            // This must run after the object initializer, because it reads the Items list the
            // initializer has just built.
            reportDto.Units = GetCostSummaryUnits(reportDto.Items);

            return new GetDirectCostSummaryReportResponse { ReportDto = reportDto };
        }

        /// <summary>
        /// Builds the overhead cost summary with the same steps as the direct summary, but from the
        /// overhead schedule and its results. The estimated-cost selector is OverheadTotal instead.
        /// </summary>
        public GetOverheadCostSummaryReportResponse GetOverheadCostSummaryReport(RequestBase<GetOverheadCostSummaryReportRequest> request)
        {
            var projectId = request.CurrentContext.ProjectId;
            var items = _overheadCostScheduleRepository.GetForRead(projectId).ItemsById.Values;
            var itemResults = _overheadCostScheduleCalculationResultsRepository.GetForRead(projectId);
            var itemResult = itemResults;
            var estimatedCosts = _estimatedCostsRepository.GetForRead(projectId).ProjectEstimatedCosts;
            var projectMessages = GetProjectMessages(projectId);
            var resourceItemResults = _resourceScheduleCalculationResultsRepository.GetForRead(projectId).ItemsById.Values;
            var projectUdcs = _projectRepository.GetForRead(projectId).ProjectUserColumns.ScheduleUserColumns;
            var userDefinedColumns = projectUdcs.ToDictionaryWithCapacity(k => k.Id, v => v.Name);
            var carbonProfiles = _carbonProfileRepository.GetForRead(projectId);
            var carbonFactors = GetCarbonFactors(carbonProfiles);
            var resourceUsageCalculator = new ResourceUsageCalculator(resourceItemResults.OfType<IBaseResourceCalculationResult>());

            var reportDto = new CostSummaryReportDto(projectMessages, GetProjectTenderNumber(projectId))
            {
                Items = _costSummaryItemReportDtoDomainService.MapCostSummaryItems(
                        projectId,
                        items,
                        itemResult.ItemsById.Values,
                        resourceUsageCalculator,
                        userDefinedColumns,
                        request.Request.FormattingSettings)
                    .ToList(),
                ResourceUsage = _resourceUsageReportDtoDomainService.Map(
                    itemResult.ResourceUsage,
                    estimatedCosts,
                    c => c.OverheadTotal),
                DirectTotal = itemResult.Total,
                ResourceTypes = CommonConstants.NonGroupResourceTypes.ToList(),
                UserDefinedColumns = userDefinedColumns,
                CarbonFactors = carbonFactors
            };

            // As in the direct summary, units are derived from the already mapped Items, so this
            // step must stay after the initializer.
            reportDto.Units = GetCostSummaryUnits(reportDto.Items);

            return new GetOverheadCostSummaryReportResponse { ReportDto = reportDto };
        }
    }
}
