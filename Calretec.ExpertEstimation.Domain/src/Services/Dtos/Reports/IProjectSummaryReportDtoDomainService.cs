/*
 * Builds the project summary report in one call that takes all of its inputs already computed.
 * These are the sell rate mode, the provisional sum total, estimated costs, margin settings and
 * results, and the resource schedule and usage calculator. It also takes direct and overhead item
 * results, resource usage and carbon factor totals, each split into direct and overhead, along
 * with the project messages and the tender number.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Calculations.Calculators;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.MarginSettingsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.Enums;
namespace Calretec.ExpertEstimation.Domain.Services.Dtos.Reports
{
	public interface IProjectSummaryReportDtoDomainService
	{
		/// <summary>
		/// Item results are keyed by the schedule item objects themselves rather than by their ids.
		/// </summary>
		ProjectSummaryReportDto CreateReport(CalculateResourceSellRateMode sellRateMode, decimal provisionalSumTotal,
			ProjectEstimatedCosts projectEstimatedCosts, ProjectMarginSettings projectMarginSettings,
			ProjectMarginResults projectMarginResults, ResourceSchedule resourceSchedule, ResourceUsageCalculator resourceUsageCalculator,
			Dictionary<IDirectCostScheduleItem, IDirectCostScheduleItemCalculationResult> directResultsByItem,
			Dictionary<IOverheadCostScheduleItem, IOverheadCostScheduleItemCalculationResult> overheadResultsByItem,
			ResourceUsage directResourceUsage, ResourceUsage overheadResourceUsage,
			IReadOnlyDictionary<Guid, decimal> directCarbonFactorTotals, IReadOnlyDictionary<Guid, decimal> overheadCarbonFactorTotals,
			IEnumerable<ProjectMessageDto> projectMessages, String projectTenderNumber);
	}
}
