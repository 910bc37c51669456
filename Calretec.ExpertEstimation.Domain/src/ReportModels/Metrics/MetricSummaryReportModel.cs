/*
 * The summary form of a metric report, carrying only the shared base fields with no
 * calculation-sheet lines. Its constructors pass straight through to the base, so it mainly gives
 * IMetricSummaryReportModel a concrete type.
 */
namespace Calretec.ExpertEstimation.Domain.ReportModels.Metrics
{
    using System;

    using Calretec.ExpertEstimation.Domain.Models.Metrics;
    using Calretec.ExpertEstimation.Enums.Metrics;

    public class MetricSummaryReportModel : MetricReportModelBase, IMetricSummaryReportModel
    {
        public MetricSummaryReportModel(Guid id, string name, string description, decimal? minimum, decimal? maximum, MetricResultType resultType, decimal? result) : base(
            id, name, description, minimum, maximum, resultType, result)
        {
        }

        /// <summary>
        /// Same mapping as the base constructor: the definition comes from the metric model, and
        /// Result comes from resultModel.Total.
        /// </summary>
        public MetricSummaryReportModel(IMetricDomainModel metricDomainModel, IMetricCalculationSheetCalculationResultDomainModel resultModel) :
            this(metricDomainModel.Id,
                 metricDomainModel.Name,
                 metricDomainModel.Description,
                 metricDomainModel.Minimum,
                 metricDomainModel.Maximum,
                 metricDomainModel.ResultType,
                 resultModel.Total)
        {
        }
    }
}
