/*
 * Turns daily cash flow result DTOs into period result view models, alongside the get-only display
 * period that the implementer reports.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Dtos.CashFlowScenarios;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.ViewModels
{
	public interface IAdjustDisplayedCashFlowResults
	{
		CashFlowDisplayPeriod DisplayAsPeriod { get; }

		IEnumerable<ICashFlowPeriodResultViewModel> PrepareResults(IEnumerable<CalculatedCashFlowDailyResultDto> dailyResults);
	}
}
