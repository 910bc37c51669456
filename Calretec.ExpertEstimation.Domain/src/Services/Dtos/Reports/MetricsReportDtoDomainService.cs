/*
 * Maps metric summary report models one to one into MetricReportDto objects carrying id, name,
 * description, result type, result value and the minimum and maximum bounds, with no calculation
 * sheet lines. CreateMetrics keeps the input order and returns an eagerly built array.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Dtos.Reports;

using System.Collections.Generic;
using System.Linq;
using ExpertEstimation.Dtos.Reports;
using Interfaces;
using ReportModels.Metrics;

public class MetricsReportDtoDomainService : DomainService, IMetricsReportDtoDomainService
{
    public IEnumerable<MetricReportDto> CreateMetrics(MetricSummaryReportModel[] metrics)
    {
        return metrics.Select(CreateMetric).ToArray();
    }

    private static MetricReportDto CreateMetric(MetricSummaryReportModel metricSummary)
    {
        return new MetricReportDto
        {
            MetricId = metricSummary.Id,
            MaximumValue = metricSummary.Maximum,
            MinimumValue = metricSummary.Minimum,
            MetricDescription = metricSummary.Description,
            MetricName = metricSummary.Name,
            ResultType = metricSummary.ResultType,
            ResultValue = metricSummary.Result,
        };
    }
}
