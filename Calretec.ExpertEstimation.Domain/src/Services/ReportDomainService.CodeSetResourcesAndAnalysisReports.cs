/*
 * Builds three read-only project reports: code set resources, item resource unit analysis and
 * project analysis. Each method loads the project's aggregates through repository GetForRead calls
 * and fetches project messages and the tender number through helpers of this partial class. It
 * then passes the loaded data to dedicated mapping or analysis domain services and wraps the
 * output in a report DTO or response. None of the methods here writes to any field, so their
 * results depend only on the project data and the request.
 */
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Calculations;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Domain.Entities.CodeSetAggregate;
using Calretec.ExpertEstimation.Domain.Entities.CodeSetAllocationAggregate;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Analysis;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.Domain.Services.Dtos.Reports;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.Analysis;
using Calretec.ExpertEstimation.Dtos.Analysis.ProjectAnalysis;
using Calretec.ExpertEstimation.Dtos.Analysis.ProjectSummary;
using Calretec.ExpertEstimation.Dtos.CarbonProfiles;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.Dtos.Reports.Query;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces.CodeSets;
using System;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services
{
    public partial class ReportDomainService : DomainService, IReportDomainService
    {
        public CodeSetResourcesReportDto GetCodeSetResourcesReportDto(Guid projectId, Guid codeSetId, bool defaultToFirstCodeSetIfNotFound)
        {
            // Messages and the tender number are fetched before the empty check so that every
            // returned DTO carries them, including the early-exit cases.
            var codeSets = _codeSetRepository.GetForRead(projectId);
            var projectMessages = GetProjectMessages(projectId);
            var tenderNumber = GetProjectTenderNumber(projectId);
            // With no code sets the report still lists the non-group resource types but has no
            // code set, codes or code set list, and the allocation and resource schedules are
            // never loaded.
            if (!codeSets.Items.Any())
            {
                return new CodeSetResourcesReportDto(projectMessages, tenderNumber)
                {
                    ResourceTypes = CommonConstants.NonGroupResourceTypes.Select(rt => rt.ToString()).ToList()
                };
            }

            var codeSetAllocation = _codeSetAllocationsRepository.GetForRead(projectId);
            var resourceSchedule = _resourceScheduleRepository.GetForRead(projectId);
            var resourceScheduleCalculationResults = _resourceScheduleCalculationResultsRepository.GetForRead(projectId);

            // The null check below handles a codeSetId that does not belong to this project's code
            // sets.
            var codeSet = codeSets.GetCodeSet(codeSetId);
            if (codeSet == null)
            {
                // When fallback is off, the report carries only messages and tender number; unlike
                // the no-code-sets case, ResourceTypes is not filled.
                if (!defaultToFirstCodeSetIfNotFound)
                {
                    return new CodeSetResourcesReportDto(projectMessages, tenderNumber);
                }

                // First() cannot throw here because the empty collection case already returned
                // above.
                codeSet = codeSets.Items.First();
            }

            // A code set with no allocation yields null, which is passed unchanged to the mapper.
            var codeSetAllocationResult = codeSetAllocation.Items.FirstOrDefault(cs => cs.CodeSetId == codeSet.Id);
            return new CodeSetResourcesReportDto(projectMessages, tenderNumber)
            {
                Id = codeSet.Id,
                Name = codeSet.Name,
                Description = codeSet.Description,
                CodeSets = codeSets.Items.Select(cs => new CodeSetSummaryForReportDto { CodeSetId = cs.Id, CodeSetName = cs.Name }).ToList(),
                ResourceTypes = CommonConstants.NonGroupResourceTypes.Select(rt => rt.ToString()).ToList(),
                Codes = _codeSetResourceReportDtoDomainService.MapCodeSetResourcesReport(codeSet, codeSetAllocationResult, resourceSchedule.ItemsById.Values, resourceScheduleCalculationResults.ItemsById.Values).ToList()
            };
        }

        /// <summary>
        /// Builds per-item resource unit analysis for the direct and overhead cost schedules of the
        /// project taken from the request context, plus a combined unit total.
        /// </summary>
        public GetItemResourceUnitAnalysisReportResponse GetItemResourceUnitAnalysisReport(RequestBase<GetItemResourceUnitAnalysisReportRequest> request)
        {
            var projectId = request.CurrentContext.ProjectId;

            var directCostSchedule = _directCostScheduleRepository.GetForRead(projectId);
            var directCostScheduleCalculationResult = _directCostScheduleCalculationResultsRepository.GetForRead(projectId);
            var overheadCostSchedule = _overheadCostScheduleRepository.GetForRead(projectId);
            var overheadCostScheduleCalculationResult = _overheadCostScheduleCalculationResultsRepository.GetForRead(projectId);

            var projectMessages = GetProjectMessages(projectId);

            // Only items with a non-null, non-zero quantity that are not excluded from the project
            // are kept. An item with Quantity 0 or one flagged ExcludedFromProject appears in
            // neither the item list nor the totals.
            var directCostScheduleGroupedByItemId = directCostSchedule.ItemsById.Values.Where(i => i.Quantity.IsNotNullOrZero() && !i.ExcludedFromProject)
                .ToDictionaryWithCapacity(i => i.Id, v => v);
            // Calculation results are looked up only for the kept item ids, and only each result's
            // resource usage is stored against its id for the mapper.
            var directCostScheduleCalculationResultsGroupedByItemId = directCostScheduleCalculationResult.ItemsById
                .TryGetMany(directCostScheduleGroupedByItemId.Keys)
                .ToDictionaryWithCapacity(k => k.Id, v => v.CostEstimateResourceUsage);

            // Same filtering and lookup as for direct items, applied to the overhead schedule.
            var overheadCostScheduleGroupedByItemId = overheadCostSchedule.ItemsById.Values.Where(i => i.Quantity.IsNotNullOrZero() && !i.ExcludedFromProject)
                .ToDictionaryWithCapacity(i => i.Id, v => v);
            var overheadCostScheduleCalculationResultsGroupedByItemId = overheadCostScheduleCalculationResult.ItemsById
                .TryGetMany(overheadCostScheduleGroupedByItemId.Keys)
                .ToDictionaryWithCapacity(k => k.Id, v => v.CostEstimateResourceUsage);

            var reportDto = new ItemResourceUnitAnalysisReportDto(projectMessages, GetProjectTenderNumber(projectId))
            {
                DirectItems = _itemResourceUnitAnalysisReportItemDtoDomainService.MapItems(directCostScheduleGroupedByItemId.Values, directCostScheduleCalculationResultsGroupedByItemId).ToList(),
                OverheadItems = _itemResourceUnitAnalysisReportItemDtoDomainService.MapItems(overheadCostScheduleGroupedByItemId.Values, overheadCostScheduleCalculationResultsGroupedByItemId).ToList()
            };
            // Totals are merged in two levels: each list's per-item UnitTotals are merged into one
            // lookup per list, then the direct and overhead lookups are merged together and copied
            // into a dictionary keyed by unit.
            reportDto.UnitTotals = new[]
            {
                reportDto.DirectItems.Select(i => i.UnitTotals).MergeDecimalLookups(),
                reportDto.OverheadItems.Select(i => i.UnitTotals).MergeDecimalLookups()
            }.MergeDecimalLookups()
                .ToDictionaryWithCapacity(i => i.Key, i => i.Value);

            return new GetItemResourceUnitAnalysisReportResponse
            {
                ReportDto = reportDto
            };
        }

        /// <summary>
        /// Translates the report options into a project summary analysis request, runs that
        /// analysis, and shapes its results into report items together with the units and carbon
        /// factors they use.
        /// </summary>
        public GetProjectAnalysisReportResponse GetProjectAnalysisReportDto(RequestBase<GetProjectAnalysisReportRequest> request)
        {
            var projectId = request.CurrentContext.ProjectId;

            // Direct and overhead grouping options are mapped the same way, keeping their original
            // keys. GroupingId becomes UserDefineColumnId and ShowRiskOpportunitiesDetails feeds
            // ShowRiskAndOpportunitiesDetails. The request is built with null as its second
            // constructor argument.
            var projectSummaryRequest = new RequestBase<GetProjectSummaryAnalysisRequest>(new GetProjectSummaryAnalysisRequest()
            {
                ProjectId = projectId,
                ProjectAnalysisOptionsDto = new ProjectAnalysisOptionsDto()
                {
                    HideZeroValueSummaryItems = request.Request.ProjectAnalysisReportOptions.HideZeroValueSummaryItems,
                    ScheduleGroupingOptions = new ScheduleGroupingCustomisationDto
                    {
                        Direct = request.Request.ProjectAnalysisReportOptions.ScheduleGroupingOptions.Direct.ToDictionaryWithCapacity(k => k.Key, v => 
                        new GroupingCustomisationDto(v.Value.Customisation)
                        {
                            CodeSetId = v.Value.CodeSetId,
                            UserDefineColumnId = v.Value.GroupingId,
                            LimitDisplayedItemsCount = v.Value.LimitDisplayedItemsCount,
                            LimitDisplayedCategoryLevelsCount = v.Value.LimitDisplayedCategoryLevelsCount,
                            PrimaryColour = v.Value.PrimaryColour,
                            SecondaryColour = v.Value.SecondaryColour
                        }),
                        Overhead = request.Request.ProjectAnalysisReportOptions.ScheduleGroupingOptions.Overhead.ToDictionaryWithCapacity(k => k.Key, v => 
                        new GroupingCustomisationDto(v.Value.Customisation)
                        {
                            CodeSetId = v.Value.CodeSetId,
                            UserDefineColumnId = v.Value.GroupingId,
                            LimitDisplayedItemsCount = v.Value.LimitDisplayedItemsCount,
                            LimitDisplayedCategoryLevelsCount = v.Value.LimitDisplayedCategoryLevelsCount,
                            PrimaryColour = v.Value.PrimaryColour,
                            SecondaryColour = v.Value.SecondaryColour
                        })
                    },
                    ShowPostAdjustmentDetails = request.Request.ProjectAnalysisReportOptions.ShowPostAdjustmentDetails,
                    ShowPreAdjustmentDetails = request.Request.ProjectAnalysisReportOptions.ShowPreAdjustmentDetails,
                    ShowProvisionalSumDetails = request.Request.ProjectAnalysisReportOptions.ShowProvisionalSumDetails,
                    ShowRiskAndOpportunitiesDetails = request.Request.ProjectAnalysisReportOptions.ShowRiskOpportunitiesDetails
                }
            }, null);

            var projectSummaryResult = _projectSummaryAnalysisDomainService.GetProjectSummaryResult(projectSummaryRequest);
            // The id lookup is built from the same result list so that CreateSummaryItemTypes can
            // resolve other results by id while each result is converted.
            var resultsById = projectSummaryResult.ProjectSummaryAnalysisResult.Results.ToDictionaryWithCapacity(k => k.Id);
            var results = projectSummaryResult.ProjectSummaryAnalysisResult.Results.Select(r => CreateSummaryItemTypes(r, resultsById)).ToList();

            var projectMessages = GetProjectMessages(projectId);

            // Carbon factor ids are gathered from the usage keys of every result and de-duplicated
            // before being resolved. For example, keys {a, b} and {b, c} give {a, b, c}, so each
            // factor is fetched once.
            var availableCarbonFactorUsageIds = projectSummaryResult.ProjectSummaryAnalysisResult.Results.SelectMany(r => r.CarbonFactorUsage.Keys).Distinct().ToArray();
            var availableCarbonFactors = GetCarbonFactorsFromIds(projectId, availableCarbonFactorUsageIds);

            // Units are collected the same way from every result's quantity keys, in first-seen
            // order after de-duplication.
            var availableUnits = projectSummaryResult.ProjectSummaryAnalysisResult.Results.SelectMany(r => r.UnitQuantities.Keys).Distinct().ToList();

            var reportDto = new ProjectAnalysisReportDto(projectMessages, GetProjectTenderNumber(projectId))
            {
                Results = results,
                AvailableUnits = availableUnits,
                AvailableCarbonFactors = availableCarbonFactors
            };

            return new GetProjectAnalysisReportResponse()
            {
                ReportDto = reportDto
            };
        }
    }
}
