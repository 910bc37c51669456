/*
 * Builds the metric summary report model. Each metric in the DTO is mapped, in its given order, to
 * an item with its name, description, limits, result type and value. The list is then paired with
 * a header from the information factory. Unlike the details report it carries no calculation sheet
 * lines, and the options only feed the header.
 */
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.MetricSummary;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.Metrics.MetricSummary;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories
{
    public class MetricSummaryReportModelFactory : IMetricSummaryReportModelFactory
    {
        private readonly IReportInformationModelFactory _informationModelFactory;
        private readonly MetricSummaryReportDto _dto;

        public MetricSummaryReportModelFactory(IReportInformationModelFactory informationModelFactory, MetricSummaryReportDto dto)
        {
            _informationModelFactory = informationModelFactory;
            _dto = dto;
        }

        public MetricSummaryReportModel Create(MetricSummaryReportOptionsViewModel optionsViewModel)
        {
            var metrics = new List<MetricSummaryReportItemModel>();

            // CreateMetricModels has already materialised the mapped metrics, so the list copy and
            // ToArray below only fix the collection type.
            metrics.AddRange(CreateMetricModels(_dto.Metrics));

            var report = new MetricSummaryReportModel()
            {
                ReportInformation = _informationModelFactory.BuildModel(_dto.HasProjectWarnings, _dto.HasProjectErrors, _dto.ProjectTenderNumber, optionsViewModel.ReportOptionsModel),
                Metrics = metrics.ToArray()
            };

            return report;
        }

        private IEnumerable<MetricSummaryReportItemModel> CreateMetricModels(IEnumerable<MetricReportDto> metrics)
        {
            return metrics.Select(CreateMetricModel).ToArray();
        }

        /// <summary>
        /// Static because each item depends only on its metric; no options or roundings are
        /// applied, so values appear exactly as in the DTO.
        /// </summary>
        private static MetricSummaryReportItemModel CreateMetricModel(MetricReportDto metric)
        {
            return new MetricSummaryReportItemModel()
            {
                MetricId = metric.MetricId,
                MaximumValue = metric.MaximumValue,
                MetricName = metric.MetricName,
                MetricDescription = metric.MetricDescription,
                MinimumValue = metric.MinimumValue,
                ResultType = metric.ResultType,
                ResultValue = metric.ResultValue
            };
        }
    }
}
