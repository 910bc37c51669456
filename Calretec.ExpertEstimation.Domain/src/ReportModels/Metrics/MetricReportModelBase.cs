/*
 * Holds the report fields shared by summary and detailed metric reports: identity, name,
 * description, the minimum and maximum bounds, the result type and the computed result. The second
 * constructor copies the definition from a metric domain model and the result from a
 * calculation-sheet total.
 */
namespace Calretec.ExpertEstimation.Domain.ReportModels.Metrics
{
    using System;

    using Calretec.ExpertEstimation.Domain.Models.Metrics;
    using Calretec.ExpertEstimation.Domain.ReportModels;
    using Calretec.ExpertEstimation.Enums.Metrics;

    public class MetricReportModelBase : IMetricReportModelBase
    {
        public MetricReportModelBase(Guid id, string name, string description, decimal? minimum, decimal? maximum, MetricResultType resultType, decimal? result)
        {
            Id = id;
            Name = name;
            Description = description;
            Minimum = minimum;
            Maximum = maximum;
            ResultType = resultType;
            Result = result;
        }

        /// <summary>
        /// Result is taken from resultModel.Total, and every other value from the metric
        /// definition.
        /// </summary>
        public MetricReportModelBase(IMetricDomainModel metricDomainModel, IMetricCalculationSheetCalculationResultDomainModel resultModel) :
            this(metricDomainModel.Id,
                 metricDomainModel.Name,
                 metricDomainModel.Description,
                 metricDomainModel.Minimum,
                 metricDomainModel.Maximum,
                 metricDomainModel.ResultType,
                 resultModel.Total)
        {
        }

        /// <summary>
        /// Nullable because the sheet total is nullable; nothing here compares it with Minimum or
        /// Maximum.
        /// </summary>
        public decimal? Result { get; set; }
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public decimal? Minimum { get; set; }
        public decimal? Maximum { get; set; }
        public MetricResultType ResultType { get; set; }
    }
}
