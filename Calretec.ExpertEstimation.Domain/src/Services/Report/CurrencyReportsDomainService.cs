/*
 * Produces two currency reports for the project in the request context, each stamped with the
 * project messages and the tender number. The summary report reads the base currency and
 * per-currency rows straight from the project's currency settings. The analysis report runs the
 * currency analysis service first. It then joins each analysed item with its direct or overhead
 * cost schedule item and that item's calculation result, matched by id. For each schedule, the set
 * of ids used as parents is built first, because the highlight rules need it to recognise
 * top-level parent lines.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Analysis;
using Calretec.ExpertEstimation.Domain.Services.Dtos.Reports;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.Analysis.CurrencyAnalysis;
using Calretec.ExpertEstimation.Dtos.Formatting;
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.Dtos.Reports.Currency;
using Calretec.ExpertEstimation.Dtos.Reports.Query;

namespace Calretec.ExpertEstimation.Domain.Services.Report
{
	public class CurrencyReportsDomainService : DomainService, ICurrencyReportsDomainService
	{
		private readonly ICurrencyAnalysisDomainService _currencyAnalysisDomainService;
		private readonly IProjectMessagesQueryDomainService _projectMessagesQueryDomainService;
		private readonly ICurrencyReportDtoDomainService _currencyReportDtoDomainService;
		private readonly IProjectPropertiesDomainService _projectPropertiesDomainService;
		private readonly IProjectRepository _projectRepository;

		private readonly IDirectCostScheduleRepository _directCostScheduleRepository;

		/// <summary>
		/// The results repositories return per-item calculated rates and totals keyed by the same
		/// ids as the schedule items. The join below relies on that shared key.
		/// </summary>
		private readonly IDirectCostScheduleCalculationResultsRepository
			_directCostScheduleCalcuylationResultsRepository;

		private readonly IOverheadCostScheduleRepository _overheadCostScheduleRepository;

		private readonly IOverheadCostScheduleCalculationResultsRepository
			_overheadCostScheduleCalcuylationResultsRepository;

		public CurrencyReportsDomainService(
			IProjectRepository projectRepository,
			IDirectCostScheduleRepository directCostScheduleRepository,
			IDirectCostScheduleCalculationResultsRepository directCostScheduleCalcuylationResultsRepository,
			IOverheadCostScheduleRepository overheadCostScheduleRepository,
			IOverheadCostScheduleCalculationResultsRepository overheadCostScheduleCalcuylationResultsRepository,
			ICurrencyAnalysisDomainService currencyAnalysisDomainService,
			IProjectMessagesQueryDomainService projectMessagesQueryDomainService,
			ICurrencyReportDtoDomainService currencyReportDtoDomainService,
			IProjectPropertiesDomainService projectPropertiesDomainService)
		{
			_projectRepository = projectRepository;
			_currencyAnalysisDomainService = currencyAnalysisDomainService;
			_projectMessagesQueryDomainService = projectMessagesQueryDomainService;
			_currencyReportDtoDomainService = currencyReportDtoDomainService;
			_projectPropertiesDomainService = projectPropertiesDomainService;

			_directCostScheduleRepository = directCostScheduleRepository;
			_directCostScheduleCalcuylationResultsRepository = directCostScheduleCalcuylationResultsRepository;
			_overheadCostScheduleRepository = overheadCostScheduleRepository;
			_overheadCostScheduleCalcuylationResultsRepository = overheadCostScheduleCalcuylationResultsRepository;
		}

		public GetCurrencySummaryReportResponse GetCurrencySummaryReport(
			RequestBase<GetCurrencySummaryReportRequest> request)
		{
			var projectId = request.CurrentContext.ProjectId;
			var project = _projectRepository.GetForRead(projectId);

			var projectMessageDtos = _projectMessagesQueryDomainService.GetProjectMessageDtos(projectId);

			// The summary report uses the project's stored currency list as given;
			// CreateCurrencies is materialised once into a list.
			var projectCurrencies = project.ProjectCurrencySettings.ProjectCurrencies;
			var reportDto = new CurrencySummaryReportDto(projectMessageDtos.ProjectMessages, project.TenderNumber)
			{
				BaseCurrencyCode = project.ProjectCurrencySettings.ProjectBaseCurrency,
				Currencies = _currencyReportDtoDomainService
					.CreateCurrencies(projectId, projectCurrencies)
					.ToList()
			};

			return new GetCurrencySummaryReportResponse {ReportDto = reportDto};
		}

		public GetCurrencyAnalysisReportResponse GetCurrencyAnalysisReport(
			RequestBase<GetCurrencyAnalysisReportRequest> request)
		{
			var projectId = request.CurrentContext.ProjectId;
			// The analysis is requested with only the project id. The formatting settings from the
			// incoming request are used later, for highlights only.
			var analysisResult = _currencyAnalysisDomainService.GetCurrencyAnalysis(
				new RequestBase<GetCurrencyAnalysisRequest>(
					new GetCurrencyAnalysisRequest {ProjectId = projectId})).CurrencyAnalysisResult;

			var projectMessageDtos = _projectMessagesQueryDomainService.GetProjectMessageDtos(projectId);

			// directs
			var directSchedule = _directCostScheduleRepository.GetForRead(projectId).ItemsById;
			var directResults = _directCostScheduleCalcuylationResultsRepository.GetForRead(projectId).ItemsById;

			// Collects every id that some item names as its EffectiveParentId; Guid.Empty means
			// "no parent" and is excluded. Example: A has no parent, while B and C both have
			// parent A, so the set is {A}, and the duplicate A collapses.
			var directParentIds = directSchedule
				.Where(i => i.Value.EffectiveParentId != Guid.Empty)
				.Select(i => i.Value.EffectiveParentId)
				.ToHashSet();

			// ToList forces the lazy projection to run here, once, so the report holds finished
			// rows rather than a deferred query.
			var directItems = CreateScheduleItemCurrencyDto(
					analysisResult.DirectItems,
					directSchedule,
					directResults,
					request.Request.FormattingSettings,
					directParentIds)
				.ToList();

			// overheads
			var overheadSchedule = _overheadCostScheduleRepository.GetForRead(projectId).ItemsById;
			var overheadResults = _overheadCostScheduleCalcuylationResultsRepository.GetForRead(projectId).ItemsById;

			var overheadParentIds = overheadSchedule
				.Where(i => i.Value.EffectiveParentId != Guid.Empty)
				.Select(i => i.Value.EffectiveParentId)
				.ToHashSet();

			var overheadItems = CreateScheduleItemCurrencyDto(
					analysisResult.OverheadItems,
					overheadSchedule,
					overheadResults,
					request.Request.FormattingSettings,
					overheadParentIds)
				.ToList();

			// The project is loaded only for its tender number.
			var project = _projectRepository.GetForRead(projectId);

			var reportDto = new CurrencyAnalysisReportDto(projectMessageDtos.ProjectMessages, project.TenderNumber)
			{
				BaseCurrencyCode = analysisResult.BaseCurrencyCode,
				CurrencyCodes = analysisResult.ProjectCurrencyCodes,
				DirectItems = directItems,
				OverheadItems = overheadItems
			};

			return new GetCurrencyAnalysisReportResponse {ReportDto = reportDto};
		}

		/// <summary>
		/// Keeps an analysed item only when both a schedule item and a result exist for its id; any
		/// other item is dropped without notice. Output order follows the analysis items. The
		/// dynamic cast picks the DoesItemContributeToTotal overload at run time from the item's
		/// actual type, so the item must implement exactly one of the two item interfaces.
		/// </summary>
		private IEnumerable<CurrencyAnalysisReportItemDto> CreateScheduleItemCurrencyDto<TCostScheduleItemType,
			TCostScheduleResultItemType>(
			IEnumerable<ScheduleItemForCurrencyAnalysisDto> currencyAnalysisItems,
			IDictionary<Guid, TCostScheduleItemType> itemsById,
			IDictionary<Guid, TCostScheduleResultItemType> itemResultsById,
			FormattingDto formattingSettings,
			HashSet<Guid> parentIds)
			where TCostScheduleItemType : ICostScheduleItem
			where TCostScheduleResultItemType : Entities.CostSchedule.ICostScheduleItemCalculationResult =>
			currencyAnalysisItems
				.Where(i => itemsById.ContainsKey(i.Id) && itemResultsById.ContainsKey(i.Id))
				.Select(i => new CurrencyAnalysisReportItemDto
				{
					LineNumber = itemsById[i.Id].LineNumber,
					ItemNumber = itemsById[i.Id].ItemNumber,
					Description = itemsById[i.Id].Description,
					Quantity = itemsById[i.Id].Quantity,
					Unit = itemsById[i.Id].Unit,
					EstimatedRate = itemResultsById[i.Id].CostEstimateEstimatedRate,
					EstimatedTotal = itemResultsById[i.Id].CostEstimateEstimatedTotal,
					CurrencyValues = i.CostEstimateCurrencyValue,
					IsBold = itemsById[i.Id].Bold,
					IsUnderlined = itemsById[i.Id].Underline,
					IsItalics = itemsById[i.Id].Italics,
					IsExcluded = itemsById[i.Id].ExcludedFromProject,
					Highlight = (SerializableColor)GetHighlight(itemsById[i.Id], formattingSettings,
							itemResultsById[i.Id].IsSummation, itemResultsById[i.Id].IsFormula, parentIds),
					ContributesToTotal = DoesItemContributeToTotal((dynamic)itemsById[i.Id])
				});

		/// <summary>
		/// Checks apply in a fixed precedence: the item's own highlight, then summation, then
		/// top-level parent, then formula, then child. Example: a child line that is also a formula
		/// gets the formula highlight, because the formula test comes before the child test. A
		/// top-level parent that is also a summation gets SumHighlight.
		/// </summary>
		private Color? GetHighlight(ICostScheduleItem costScheduleItem, FormattingDto formatting,
			bool isSummationLine, bool isFormulaLine, HashSet<Guid> parentIds)
		{
			if (costScheduleItem.Highlight != null)
			{
				return costScheduleItem.Highlight;
			}

			if (isSummationLine)
			{
				return formatting.SumHighlight;
			}

			// A top-level parent is an item that has no parent itself and is named as a parent by
			// at least one other item in the same schedule.
			if (costScheduleItem.EffectiveParentId == Guid.Empty && parentIds.Contains(costScheduleItem.Id))
			{
				return formatting.ParentHighlight;
			}

			if (isFormulaLine)
			{
				return formatting.CostScheduleFormulaHighlight;
			}

			if (costScheduleItem.EffectiveParentId != Guid.Empty)
			{
				return formatting.ChildHighlight;
			}

			// For Color? the default is null, meaning no highlight for plain top-level lines
			// without children.
			return default;
		}

		/// <summary>
		/// A direct item counts toward the total only when it is a contributing item and is not
		/// hidden.
		/// </summary>
		private bool DoesItemContributeToTotal(
			Entities.DirectCostScheduleAggregate.IDirectCostScheduleItem costScheduleItem) =>
			costScheduleItem.IsContributingItem && !costScheduleItem.IsHidden;

		/// <summary>
		/// An overhead item counts whenever it is a contributing item; hidden state is not
		/// consulted here.
		/// </summary>
		private bool DoesItemContributeToTotal(
			Entities.OverheadCostScheduleAggregate.IOverheadCostScheduleItem costScheduleItem) =>
			costScheduleItem.IsContributingItem;
	}
}
