/*
 * Builds the resource, group-resource, code-allocation and code-set report DTOs for the project
 * taken from the request's current context. Each method loads the read models it needs from
 * repositories, such as the resource schedule, its calculation results, estimated costs, code sets
 * and the carbon profile. It maps them through the injected DTO and calculator domain services.
 * The result is wrapped in a report DTO that always carries the project messages and tender
 * number. The code-set based reports first check whether the project has any code sets and, if it
 * has none, return a report holding only those two values.
 */
namespace Calretec.ExpertEstimation.Domain.Services;

using System;
using System.Collections.Generic;
using System.Threading;
using Calretec.ExpertEstimation.Calculations.Calculators;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Domain.Entities.CodeSetAggregate;
using Calretec.ExpertEstimation.Domain.Entities.EstimatedCostsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Enumerations;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.Domain.Services.Dtos.Reports;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.Formatting;
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.Dtos.Reports.CodeAllocations;
using Calretec.ExpertEstimation.Dtos.Reports.Query;
using Calretec.ExpertEstimation.Dtos.Reports.Resources;
using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Reports.CodeAllocations;
using System.Linq;
using Entities.CarbonProfileAggregate;

public partial class ReportDomainService : DomainService, IReportDomainService
{
    /// <summary>
    /// Builds the full resource report, which unlike the group report also carries a folder tree of
    /// resource categories and the project's estimated cost total.
    /// </summary>
    public GetProjectResourcesReportResponse GetProjectResourcesReport(RequestBase<GetProjectResourcesReportRequest> request)
    {
        var projectId = request.CurrentContext.ProjectId;
        var resourceSchedule = _resourceScheduleRepository.GetForRead(projectId);

        var resourceDtos = _resourceDtoDomainService.ToDtosWithResults(resourceSchedule.ItemsById.Values, projectId);
        var folderDtos = _resourceDtoDomainService.ToDtos(projectId, resourceSchedule.CategoryFolders);

        var resourceScheduleCalculationResults = _resourceScheduleCalculationResultsRepository.GetForRead(projectId);
        var estimatedCosts = _estimatedCostsRepository.GetForRead(projectId);

        // Folder building starts from the root folders, those whose ParentId is Guid.Empty, and
        // the full folder and resource lists are passed in for the nested levels. The result is
        // keyed by FolderId, and only its values reach the report.
        var changedFoldersWithItems =
            CreateFolderDtos(folderDtos.Where(f => f.ParentId == Guid.Empty), folderDtos, resourceDtos, string.Empty)
                .ToDictionaryWithCapacity(k => k.FolderId, v => v);

        var projectMessageDtos = GetProjectMessages(projectId);

        // OfType keeps only results implementing IBaseResourceCalculationResult, so any other
        // result kinds in the schedule results are ignored by the usage calculator.
        ResourceUsageCalculator resourceUsageCalculator = new(resourceScheduleCalculationResults.ItemsById.Values.OfType<IBaseResourceCalculationResult>());

        var resourceDtosFR = _resourceReportDtoDomainService.CreateDtos(projectId,
                                                                       resourceSchedule.ItemsById.Values,
                                                                       resourceScheduleCalculationResults.ItemsById.Values, resourceUsageCalculator,
                                                                       request.Request.FormattingSettings);

        // Materialises the DTOs once so that ProjectResources, and GetCostSummaryUnits reading it
        // below, work on one list instead of enumerating CreateDtos' result again.
        List<ResourceForReportDto> resourceDtos1 = resourceDtosFR.ToList();

        // Maps each resource user column Id to its Name, giving the report's column headers.
        var userDefinedResourceColumns = _projectRepository.GetForRead(projectId).ProjectUserColumns.ResourceUserColumns.ToDictionaryWithCapacity(k => k.Id, v => v.Name);

        var carbonFactorDtos = GetCarbonFactors(_carbonProfileRepository.GetForRead(projectId));
        
        ProjectResourcesReportDto reportDto = new(projectMessageDtos, GetProjectTenderNumber(projectId))
        {
            ProjectTotal = estimatedCosts.ProjectEstimatedCosts.Total,
            ProjectResources = resourceDtos1,
            ProjectResourceCategories = changedFoldersWithItems.Values.ToList(),
            UserDefinedColumns = userDefinedResourceColumns,
            CarbonFactors = carbonFactorDtos
        };

        // Units is assigned after construction because it is derived from ProjectResources, which
        // must already be set on the DTO.
        reportDto.Units = GetCostSummaryUnits(reportDto.ProjectResources);

        return new GetProjectResourcesReportResponse()
        {
            ReportDto = reportDto,
        };
    }

    /// <summary>
    /// Group resources report: resource DTOs are built with no code set id (null), and no folder
    /// tree or project total is included, unlike GetProjectResourcesReport.
    /// </summary>
    public GetProjectGroupResourcesReportResponse GetProjectGroupResourcesReport(RequestBase<GetProjectGroupResourcesReportRequest> request)
    {
        var projectId = request.CurrentContext.ProjectId;
        var projectMessages = GetProjectMessages(projectId);
        var resourceSchedule = _resourceScheduleRepository.GetForRead(projectId);
        var resourceScheduleCalculationResults = _resourceScheduleCalculationResultsRepository.GetForRead(projectId);

        var resourceDtos = GetResourceDtos(projectId, null, resourceSchedule.ItemsById.Values, resourceScheduleCalculationResults.ItemsById.Values.ToArray(),
                                           request.Request.FormattingSettings);

        var userDefinedResourceColumns = GetResourceUserColumns(projectId);

        var carbonFactorDtos = GetCarbonFactors(_carbonProfileRepository.GetForRead(projectId));

        var reportDto = new ProjectGroupResourcesReportDto(projectMessages, GetProjectTenderNumber(projectId))
        {
            ProjectResources = resourceDtos,
            UserDefinedColumns = userDefinedResourceColumns,
            CarbonFactors = carbonFactorDtos,
        };

        return new GetProjectGroupResourcesReportResponse()
        {
            ReportDto = reportDto,
        };
    }

    /// <summary>
    /// Same resource data as the group report, but resolved against one code set, whose id is
    /// passed to GetResourceDtos and also returned as CodeSetId alongside the list of all code
    /// sets.
    /// </summary>
    public GetGroupResourceCodeAllocationsReportResponse GetCodeAllocationGroupResourcesReport(RequestBase<WebServices.Reports.CodeAllocations.GetGroupResourceCodeAllocationReportRequest> request)
    {
        var projectId = request.CurrentContext.ProjectId;
        var projectMessages = GetProjectMessages(projectId);
        var codeSets = _codeSetRepository.GetForRead(projectId);

        // Returning before the schedule repositories are read means a project without code sets
        // produces a report with only messages and tender number.
        if (!codeSets.Items.Any())
        {
            var emptyReportDto = new GroupResourceCodeAllocationsReportDto(projectMessages, GetProjectTenderNumber(projectId));
            return new GetGroupResourceCodeAllocationsReportResponse()
            {
                ReportDto = emptyReportDto
            };
        }

        var selectedCodeSetId = GetValidCodeSetId(codeSets, request.Request.CodeSetId);

        var resourceSchedule = _resourceScheduleRepository.GetForRead(projectId);
        var resourceScheduleCalculationResults = _resourceScheduleCalculationResultsRepository.GetForRead(projectId);

        var resourceDtos = GetResourceDtos(projectId, selectedCodeSetId, resourceSchedule.ItemsById.Values, resourceScheduleCalculationResults.ItemsById.Values.ToArray(),
                                           request.Request.FormattingSettings);

        var userDefinedResourceColumns = GetResourceUserColumns(projectId);

        var codeSetDtos = GetCodeSetDtos(codeSets);

        var reportDto = new GroupResourceCodeAllocationsReportDto(projectMessages, GetProjectTenderNumber(projectId))
        {
            ProjectResources = resourceDtos,
            UserDefinedColumns = userDefinedResourceColumns,
            CodeSets = codeSetDtos,
            CodeSetId = selectedCodeSetId
        };

        return new GetGroupResourceCodeAllocationsReportResponse()
        {
            ReportDto = reportDto,
        };
    }

    /// <summary>
    /// The predicate accepts every code set, so the report covers all of the project's code sets.
    /// </summary>
    public GetCodeSetReportResponse GetCodeSetReport(RequestBase<GetCodeSetReportRequest> request)
    {
        return new GetCodeSetReportResponse()
        {
            ReportDto = GetCodeSet(request.CurrentContext.ProjectId, _ => true)
        };
    }
        
    public GetSpecificCodeSetReportResponse GetSpecificCodeSetReport(RequestBase<GetSpecificCodeSetReportRequest> request)
    {
        var projectId = request.CurrentContext.ProjectId;
            
        var codeSets = _codeSetRepository.GetForRead(projectId);
        CodeSetReportDto report;
        // With no code sets there is nothing to select, so the report holds only messages and
        // tender number.
        if (codeSets.Items.None())
        {
            var projectMessages = GetProjectMessages(projectId);
            return new GetSpecificCodeSetReportResponse()
            {
                ReportDto = new CodeSetReportDto(projectMessages, GetProjectTenderNumber(projectId))
            };
        }
            
        // An unknown or unmatched requested id falls back to the first code set, so a specific
        // report is always produced when any code set exists.
        var codeSet = codeSets.GetCodeSet(request.Request.CodeSetId) ?? codeSets.Items.First();
        // The predicate narrows GetCodeSet to the single resolved code set by comparing ids.
        report = GetCodeSet(projectId, cs => cs.Id == codeSet.Id);

        return new GetSpecificCodeSetReportResponse()
        {
            ReportDto = report
        };

    }

    public GetCodeSetItemSummaryReportResponse GetCodeSetItemSummaryReport(RequestBase<GetCodeSetItemSummaryReportRequest> request)
    {
        var projectId = request.CurrentContext.ProjectId;
        var codeSetItemSummaryReportRequest = request.Request;

        // A null CodeSetId is passed on as Guid.Empty. Defaulting stays on, so an id that
        // GetCodeSet does not resolve falls back to the first code set.
        var reportDto = GetCodeSetItemSummaryReport(projectId, codeSetItemSummaryReportRequest.CodeSetId ?? Guid.Empty, codeSetItemSummaryReportRequest.MaxGroupResourceUsageAccumulationLevel,
                                                    codeSetItemSummaryReportRequest.FormattingSettings);
        return new GetCodeSetItemSummaryReportResponse()
        {
            ReportDto = reportDto
        };
    }
    /// <summary>
    /// Builds the item summary for one code set. It runs the code allocation calculation for that
    /// set and maps the calculated codes, with their resource results, into report rows. If
    /// defaultToFirstCodeSetIfNotFound is false, an unresolved id yields an empty report instead of
    /// the first code set.
    /// </summary>
    public CodeSetItemSummaryReportDto GetCodeSetItemSummaryReport(Guid projectId, Guid codeSetId, int maxGroupResourceUsageAccumulationLevel,
                                                                   FormattingDto formattingSettings, bool defaultToFirstCodeSetIfNotFound = true)
    {
        var resourceScheduleCalculationResults = _resourceScheduleCalculationResultsRepository.GetForRead(projectId);
        // Name-to-Id lookup over the calculation results, passed to MapCodes together with the
        // results keyed by id.
        var resourceNameIdMap = resourceScheduleCalculationResults.ItemsById.Values.ToDictionaryWithCapacity(r => r.Name, r => r.Id);
        var resourceCalculationResults = resourceScheduleCalculationResults.ItemsById;

        var projectMessageDtos = GetProjectMessages(projectId);
        var codeSets = _codeSetRepository.GetForRead(projectId);
        var projectTenderNumber = GetProjectTenderNumber(projectId);
        if (!codeSets.Items.Any())
        {
            // The calculation results are already loaded at this point, but no code set exists to
            // summarise.
            return new CodeSetItemSummaryReportDto(projectMessageDtos, projectTenderNumber);
        }

        var codeSet = codeSets.GetCodeSet(codeSetId);
        if (codeSet == null)
        {
            if (!defaultToFirstCodeSetIfNotFound)
            {
                return new CodeSetItemSummaryReportDto(projectMessageDtos, projectTenderNumber);
            }
            // Only reached when defaulting is enabled; Items is known to be non-empty from the
            // check above.
            codeSet = codeSets.Items.First();
        }

        // The calculation runs with CancellationToken.None, so this report cannot be cancelled
        // once started. The accumulation level and the Report target are passed straight through.
        var codeSetCalculatorTarget = _codeAllocationCalculatorDomainService.CalculateCodeSetResourceUsage(
            projectId,
            CancellationToken.None,
            codeSet.Id,
            maxGroupResourceUsageAccumulationLevel,
            CodeAllocationCalculationTarget.Report);
        // The mapped codes are ordered by Name, with the code set's item names, in item order,
        // given as the ordering reference.
        var codes = _codesForCodeSetItemSummaryReportDtoDomainService.MapCodes(projectId, codeSetCalculatorTarget, resourceCalculationResults, resourceNameIdMap, codeSet.Id, formattingSettings).OrderBy(c => c.Name, codeSet.Items.Select(i => i.Name).ToArray());
        var reportDto = new CodeSetItemSummaryReportDto(projectMessageDtos, projectTenderNumber)
        {
            CodeSets = codeSets.Items.Select(cs => new CodeSetSummaryForReportDto{CodeSetId = cs.Id, CodeSetName = cs.Name}).ToList(),
            Id = codeSet.Id,
            Name = codeSet.Name,
            Description = codeSet.Description,
            ResourceTypes = CommonConstants.NonGroupResourceTypes.Select(rt => rt.ToString()).ToList(),
            Codes = codes.ToList()
        };
        return reportDto;
    }
}
