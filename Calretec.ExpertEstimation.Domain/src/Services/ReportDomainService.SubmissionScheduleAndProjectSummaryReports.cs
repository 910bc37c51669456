/*
 * Builds two read-only project reports, a submission schedule report and a project summary report,
 * from the aggregates stored for the project named in the request context. Each public method
 * loads those aggregates from its repositories and passes them to an injected DTO service, which
 * maps the schedule items or assembles the summary. It then wraps the result in a response object.
 * Both reports end with the same carbon factor listing from GetCarbonFactors: the profile's stored
 * factors, then generated total rows built by GetCalculatedFactorTotals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Calculations.Calculators;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.EstimatedCostsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.MarginResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.MarginSettingsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.SpreadResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.CarbonProfileAggregate;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.Domain.Services.Dtos.Reports;
using Calretec.ExpertEstimation.Domain.Services.Report.Extensions;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.Dtos.Reports.Query;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Dtos.CarbonProfiles;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services;

public partial class ReportDomainService : DomainService, IReportDomainService
{
    /// <summary>
    /// Collects the direct schedule items, their calculation results and spread results, maps them
    /// into report rows, then derives report-level totals from those rows. Project-level sell and
    /// tax figures come straight from the spread results.
    /// </summary>
    public GetSubmissionScheduleReportResponse GetSubmissionScheduleReport(RequestBase<GetSubmissionScheduleReportRequest> request)
    {
        var projectId = request.CurrentContext.ProjectId;
        var project = _projectRepository.GetForRead(projectId);
        var directItems = _directCostScheduleRepository.GetForRead(projectId).ItemsById.Values;
        var directCalculations = _directCostScheduleCalculationResultsRepository.GetForRead(projectId);
        var estimatedCosts = _estimatedCostsRepository.GetForRead(projectId).ProjectEstimatedCosts;
        var spreadResults = _spreadResultsRepository.GetForRead(projectId);
        var projectMessages = GetProjectMessages(projectId);
        // Maps each schedule user column id to its display name, so the report can label
        // user-defined values by id.
        var scheduleUserColumns = _projectRepository
            .GetForRead(projectId)
            .ProjectUserColumns.ScheduleUserColumns.ToDictionaryWithCapacity(k => k.Id, v => v.Name);
		var carbonFactors = GetCarbonFactors(_carbonProfileRepository.GetForRead(projectId));

        // Spread results are turned into DTOs and keyed by Id so the item mapper can find each
        // item's spread result by looking up its id.
        var spreadResultsById = _directCostScheduleItemSpreadResultsDtoDomainService
            .ToDtos(projectId, spreadResults.ProjectSpreadResult.DirectCostScheduleItemSpreadResultsById)
            .ToDictionaryWithCapacity(k => k.Id, v => v);

        var items = _submissionScheduleItemReportDtoService.MapSubmissionScheduleItems(
            directItems, directCalculations.ItemsById.Values, spreadResultsById, request.Request.FormattingSettings).ToList();
        
        // Only contributing, non-text-only, standard-mode rows feed the unit totals, so headings,
        // text rows and other modes add nothing; the per-row unit quantity lookups are then merged
        // into one.
        var unitTotals = items
            .Where(i => i.ItemType == CostScheduleItemType.Contributing && !i.IsTextOnly && i.Mode == CostScheduleItemMode.Standard)
            .Select(i => i.UnitQuantities)
            .MergeDecimalLookups();

        // Uses the same filter as the unit totals, so both total lookups cover exactly the same
        // rows.
        var carbonFactorTotals = items
            .Where(i => i.ItemType == CostScheduleItemType.Contributing && !i.IsTextOnly && i.Mode == CostScheduleItemMode.Standard)
            .Select(i => i.CarbonFactorTotals)
            .MergeDecimalLookups();

        // Built through CreateResourceTypeTotals from the full row list, with no filter applied at
        // this call.
        var resourceTypeSellTotals = items.CreateResourceTypeTotals(i => i.ResourceTypeSellTotals);

        var resourceTypeSellTotalsIncludingTax = items.CreateResourceTypeTotals(i => i.ResourceTypeSellTotalsIncludingTax);

        // Each lookup-based total stays null on the DTO when its source is null, and is otherwise
        // copied into a new Dictionary.
        var reportDto = new SubmissionScheduleReportDto(projectMessages, GetProjectTenderNumber(projectId))
        {
            Items = items,
            UnitTotals = unitTotals?.ToDictionary(p => p.Key, p => p.Value),
            CarbonFactorTotals = carbonFactorTotals?.ToDictionary(p => p.Key, p => p.Value),
            UserDefinedColumns = scheduleUserColumns,
            SalesTaxName = project.SalesTaxName,
            SalesTaxRate = project.SalesTaxRate,
            TermsAndConditions = project.TermsAndConditions,
            DirectTotal = estimatedCosts.DirectTotal,
            SellTotal = spreadResults.ProjectSpreadResult.SellTotal,
            SellTotalIncludingTax = spreadResults.ProjectSpreadResult.SellTotalIncludingTax,
            TaxAmount = spreadResults.ProjectSpreadResult.TaxAmount,
            ResourceTypeSellTotals = resourceTypeSellTotals?.ToDictionary(p => p.Key, p => p.Value),
            ResourceTypeSellTotalsIncludingTax = resourceTypeSellTotalsIncludingTax?.ToDictionary(p => p.Key, p => p.Value),
			CarbonFactors = carbonFactors,
        };
        
        var response = new GetSubmissionScheduleReportResponse
        {
            ReportDto = reportDto,
        };

        return response;
    }

	/// <summary>
	/// An empty profile returns an empty array, so no generated total rows appear either. Example:
	/// stored factors in groupings Energy, Energy and Water, with two groupings mapped, give three
	/// sorted rows followed by Energy Total, Water Total and Carbon Total, six in all.
	/// </summary>
	private static CarbonFactorDto[] GetCarbonFactors(CarbonProfiles carbonProfiles)
	{
		if (carbonProfiles.FactorsById.Count == 0)
		{
			return Array.Empty<CarbonFactorDto>();
		}

		var calculatedFactorTotals = GetCalculatedFactorTotals(carbonProfiles);

		// Stored factors are sorted by grouping and then by name. Concat runs after the sort, so
		// the generated totals always come after them rather than being mixed in.
		return carbonProfiles.FactorsById.Values
	       .Select(CarbonFactorDto.Create)
	       .OrderBy(item => item.Grouping)
	       .ThenBy(item => item.Name)
	       .Concat(calculatedFactorTotals)
	       .ToArray();
	}

	/// <summary>
	/// Get the generated totals already in DTO form.
	/// </summary>
	private static IReadOnlyCollection<CarbonFactorDto> GetCalculatedFactorTotals(CarbonProfiles carbonProfiles)
	{
		// One slot for each grouping total plus one for the grand total; a null grouping map gives
		// a capacity of 1.
		int capacity = 1 + (carbonProfiles.FactorIdByGrouping?.Count ?? 0);

		var calculatedFactors = new List<CarbonFactorDto>(capacity);

		if (carbonProfiles.FactorIdByGrouping is not null)
		{
			foreach (var fromGrouping in carbonProfiles.FactorIdByGrouping)
			{
				// The row is named after the grouping key, and it takes that grouping's mapped
				// factor id from the entry's value. Its remaining three text fields are left
				// empty.
				var name = $"{fromGrouping.Key} Total";
				var dto = new CarbonFactorDto(fromGrouping.Value, name, string.Empty, string.Empty, string.Empty);
				calculatedFactors.Add(dto);
			}
		}

		// grabbing at the fundamental carbon constants - the generated totals
		var grand = new CarbonFactorDto(
			CarbonConstants.CarbonFactorTotalId,
			"Carbon Total",
			string.Empty,
			string.Empty,
			string.Empty);

		// The grand total is added last and unconditionally, so the result holds at least this one
		// row.
		calculatedFactors.Add(grand);

		return calculatedFactors;
	}

	/// <summary>
	/// Loads the resource, direct and overhead schedules with their calculation results, plus
	/// estimated costs and margin data. Everything is passed to the project summary DTO service,
	/// and carbon factors are attached to the result it returns.
	/// </summary>
	public GetProjectSummaryReportResponse GetProjectSummaryReport(RequestBase<GetProjectSummaryReportRequest> request)
    {
        var projectId = request.CurrentContext.ProjectId;
        var project = _projectRepository.GetForRead(projectId);
        var resourceSchedule = _resourceScheduleRepository.GetForRead(projectId);
        var resourceCalculations = _resourceScheduleCalculationResultsRepository.GetForRead(projectId);
        var directItemsById = _directCostScheduleRepository.GetForRead(projectId).ItemsById;
        var directCalculations = _directCostScheduleCalculationResultsRepository.GetForRead(projectId);
        var overheadItemsById = _overheadCostScheduleRepository.GetForRead(projectId).ItemsById;
        var overheadCalculations = _overheadCostScheduleCalculationResultsRepository.GetForRead(projectId);
        var estimatedCosts = _estimatedCostsRepository.GetForRead(projectId).ProjectEstimatedCosts;
        var marginResults = _marginResultsRepository.GetForRead(projectId).ProjectMarginResults;
        var marginSettings = _marginSettingsRepository.GetForRead(projectId).ProjectMarginSettings;
        var projectMessages = GetProjectMessages(projectId);
        // Pairs each direct item with its calculation result. The dictionary is keyed by the item
        // entity looked up through the result's Id, not by the id itself, and items with no stored
        // result are left out.
        var directItemCalculationsById = directCalculations
            .ItemsById.TryGetMany(directItemsById.Keys)
            .ToDictionaryWithCapacity(k => directItemsById[k.Id], v => v);

        // Same pairing as for direct items, applied to the overhead schedule.
        var overheadItemCalculationsById = overheadCalculations
            .ItemsById.TryGetMany(overheadItemsById.Keys)
            .ToDictionaryWithCapacity(k => overheadItemsById[k.Id], v => v);

        // Only resource calculation results that implement IBaseResourceCalculationResult are
        // given to the usage calculator.
        var resourceUsageCalculator = new ResourceUsageCalculator(resourceCalculations.ItemsById.Values.OfType<IBaseResourceCalculationResult>());
        // The arguments are positional. Direct and overhead values appear in matching pairs, so
        // their order must follow the CreateReport signature.
        var reportDto = _projectSummaryReportDtoDomainService.CreateReport(
            project.SpreadCalculatorSettings.CalculateResourceSellRateType,
            directCalculations.ProvisionalSumTotal,
            estimatedCosts,
            marginSettings,
            marginResults,
            resourceSchedule,
            resourceUsageCalculator,
            directItemCalculationsById,
            overheadItemCalculationsById,
            directCalculations.ResourceUsage,
            overheadCalculations.ResourceUsage,
            directCalculations.CarbonFactorTotals,
            overheadCalculations.CarbonFactorTotals,
            projectMessages,
            GetProjectTenderNumber(projectId));
		
        // Set on the DTO after CreateReport returns, using the same listing and ordering as the
        // submission schedule report.
        var carbonFactors = GetCarbonFactors(_carbonProfileRepository.GetForRead(projectId));
        reportDto.CarbonFactors = carbonFactors;

        var response = new GetProjectSummaryReportResponse
        {
            ReportDto = reportDto
        };

        return response;
    }
}
