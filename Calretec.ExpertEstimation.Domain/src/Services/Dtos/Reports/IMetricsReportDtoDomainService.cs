/*
 * Converts an array of metric summary report models into metric report DTOs.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.ReportModels.Metrics;
using Calretec.ExpertEstimation.Dtos.Reports;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos.Reports
{
	public interface IMetricsReportDtoDomainService
	{
		IEnumerable<MetricReportDto> CreateMetrics(MetricSummaryReportModel[] metrics);
	}
}
