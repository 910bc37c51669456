/*
 * Builds the cash flow results report for the project named in the request's current context. It
 * first gathers the project messages and tender number, then looks for the active scenario in the
 * scenarios repository. If there is no active scenario, or its results have no item dictionary, it
 * returns early with a failure message set on the report. Otherwise it copies the scenario name
 * and description and maps each stored daily result into a period row.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.Reports.CashFlow;
using Calretec.ExpertEstimation.Dtos.Reports.Query;

namespace Calretec.ExpertEstimation.Domain.Services.Report
{
	public class CashFlowReportsDomainService : DomainService, ICashFlowReportsDomainService
	{
		private readonly ICashFlowScenariosRepository _cashFlowScenariosRepository;
		private readonly ICashFlowResultsRepository _cashFlowResultsRepository;
		private readonly IProjectMessagesQueryDomainService _projectMessagesQueryDomainService;
		private readonly IProjectRepository _projectRepository;

		public CashFlowReportsDomainService(
			ICashFlowScenariosRepository cashFlowScenariosRepository,
			ICashFlowResultsRepository cashFlowResultsRepository,
			IProjectMessagesQueryDomainService projectMessagesQueryDomainService,
			IProjectRepository projectRepository)
		{
			_cashFlowScenariosRepository = cashFlowScenariosRepository;
			_cashFlowResultsRepository = cashFlowResultsRepository;
			_projectMessagesQueryDomainService = projectMessagesQueryDomainService;
			_projectRepository = projectRepository;
		}

		public GetCashFlowResultsReportResponse GetCashFlowResultsReportDto(
			RequestBase<GetCashFlowResultsReportRequest> request)
		{
			var projectId = request.CurrentContext.ProjectId;

			var projectMessageDtos = _projectMessagesQueryDomainService.GetProjectMessageDtos(projectId);

			var project = _projectRepository.GetForRead(projectId);

			var reportDto = new CashFlowResultsReportDto(
				projectMessageDtos.ProjectMessages,
				project.TenderNumber);

			var cashFlowScenarios = _cashFlowScenariosRepository.GetForRead(projectId);

			var activeCashFlowScenario = cashFlowScenarios.GetActiveScenario();

			// When there is no active scenario, the results repository is never read and the
			// report carries no scenario or code set ids.
			if (activeCashFlowScenario == null)
			{
				reportDto.ReportFailedMessage = Properties.Resources.ReportCashFlowResultsNoActiveScenario;

				return new GetCashFlowResultsReportResponse {ReportDto = reportDto};
			}

			// The ids are set before the results check so that a "calculation required" report
			// still identifies the scenario and code set that need calculating.
			reportDto.ActiveScenarioId = activeCashFlowScenario.Id;
			reportDto.BasedOnCodeSetId = activeCashFlowScenario.CodeSetId;

			var cashFlowResults = _cashFlowResultsRepository.GetForRead(projectId);

			// Only a null dictionary counts as "no results". An empty but non-null dictionary
			// passes this check and yields an empty DailyResults list.
			if (cashFlowResults.ItemsById == null)
			{
				reportDto.CalculationRequired = true;
				reportDto.ReportFailedMessage = Properties.Resources.ReportCashFlowResultsNoScenarioResults;

				return new GetCashFlowResultsReportResponse {ReportDto = reportDto};
			}

			// Name and description are filled only on the success path, so neither early-return
			// report carries them.
			reportDto.Name = activeCashFlowScenario.Name;
			reportDto.Description = activeCashFlowScenario.Description;

			var dailyResults = CreatePeriodResultReportDtos(cashFlowResults.ItemsById.Values);

			reportDto.DailyResults = dailyResults;

			return new GetCashFlowResultsReportResponse {ReportDto = reportDto};
		}

		/// <summary>
		/// Maps each daily result to exactly one row, in the enumeration order of the input, with
		/// no sort by PeriodNumber. Both totals dictionaries are copied into new dictionaries, and
		/// a null totals collection stays null rather than becoming empty.
		/// </summary>
		private List<CashFlowResultPeriodReportDto> CreatePeriodResultReportDtos(
			IEnumerable<Entities.CashFlowResultsAggregate.ICashFlowScenarioDailyResult> dailyResults)
		{
			return dailyResults
				.Select(r => new CashFlowResultPeriodReportDto
				{
					ResultDayNumber = r.PeriodNumber,
					PeriodEndDate = r.PeriodEndDate,
					ResourceTypeTotals = r.ResourceTypeTotals?.ToDictionary(p => p.Key, p => p.Value),
					AccruedResourceTypeTotals = r.AccruedResourceTypeTotals?.ToDictionary(p => p.Key, p => p.Value),
					AccruedIncome = r.AccruedIncome,
					TotalIncome = r.TotalIncome
				})
				.ToList();
		}
	}
}
