/*
 * Extends the shared metric report fields with the metric's calculation-sheet lines, for a
 * detailed report. Its second constructor takes the metric fields from the metric domain model,
 * takes Result from the sheet's calculated total, and takes lines the caller has already built.
 */
namespace Calretec.ExpertEstimation.Domain.ReportModels.Metrics
{
    using System;
    using System.Collections.Generic;

    using Calretec.ExpertEstimation.Domain.Models.Metrics;
    using Calretec.ExpertEstimation.Enums.Metrics;

    public class MetricDetailsReportModel : MetricReportModelBase, IMetricDetailsReportModel
    {
        public MetricDetailsReportModel(Guid id, string name, string description, decimal? minimum, decimal? maximum, MetricResultType resultType, decimal? result, IEnumerable<IMetricCalculationSheetLineReportModel> calculationSheetLine) : base(id, name, description, minimum, maximum, resultType, result)
        {
            CalculationSheetLine = calculationSheetLine;
        }

        /// <summary>
        /// Result comes from resultModel.Total, while the line report models are passed in
        /// separately rather than derived from resultModel.
        /// </summary>
        public MetricDetailsReportModel(IMetricDomainModel metricDomainModel,
                                        IMetricCalculationSheetCalculationResultDomainModel resultModel,
                                        IEnumerable<IMetricCalculationSheetLineReportModel> calculationSheetLine) :
            this(metricDomainModel.Id,
                 metricDomainModel.Name,
                 metricDomainModel.Description,
                 metricDomainModel.Minimum,
                 metricDomainModel.Maximum,
                 metricDomainModel.ResultType,
                 resultModel.Total,
                 calculationSheetLine)
        {
        }

        /// <summary>
        /// Holds the sequence exactly as passed; a deferred query is evaluated again on each
        /// enumeration.
        /// </summary>
        public IEnumerable<IMetricCalculationSheetLineReportModel> CalculationSheetLine { get; set; }
    }
}
