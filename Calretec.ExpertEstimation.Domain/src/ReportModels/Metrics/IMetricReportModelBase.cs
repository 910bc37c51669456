/*
 * Fields common to metric reports: id, name, description, optional minimum and maximum, result
 * type and a nullable result, all settable.
 */
using System;
using Calretec.ExpertEstimation.Enums.Metrics;

namespace Calretec.ExpertEstimation.Domain.ReportModels.Metrics
{
    public interface IMetricReportModelBase
    {
        Guid Id { get; set; }
        string Name { get; set; }
        string Description { get; set; }
        decimal? Minimum { get; set; }
        decimal? Maximum { get; set; }
        MetricResultType ResultType { get; set; }
        decimal? Result { get; set; }
    }
}
