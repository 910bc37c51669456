/*
 * Converts an array of metric detail report models into metric calculation sheet report DTOs.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.ReportModels.Metrics;
using Calretec.ExpertEstimation.Dtos.Reports;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos.Reports
{
	public interface IMetricsDetailReportDtoDomainService
	{
		IEnumerable<MetricCalculationSheetReportDto> CreateMetrics(MetricDetailsReportModel[] metrics);
	}
}
