/*
 * Builds the metric details report model, with one item per metric in the DTO, each carrying its
 * calculation sheet lines and their text formatting. Create first copies the display options and
 * roundings into fields, because the line mapping reads them. It then maps the metrics eagerly and
 * adds the header from the information factory. When define values are to be shown, each line's
 * formula goes through DisplayDefineValue.ConvertDefine with the line's referenced defines and the
 * report quantity rounding. Otherwise the formula is kept as it is.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Options;
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.Metrics.MetricDetails;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.MetricDetails;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.Metrics.MetricDetails;

namespace Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories
{
    public class MetricDetailsReportModelFactory : IMetricDetailsReportModelFactory
    {
        private readonly IReportInformationModelFactory _informationModelFactory;
        private readonly MetricDetailsReportDto _dto;
        /// <summary>
        /// Set by each Create call and read by CreateCalculationSheetLineModel, so they hold the
        /// options of the most recent call.
        /// </summary>
        private MetricDetailsReportDisplayOptionsModel _displayOptionsViewModel;
        private DisplayRoundings _roundSettings;

        public MetricDetailsReportModelFactory(IReportInformationModelFactory informationModelFactory, MetricDetailsReportDto dto)
        {
            _informationModelFactory = informationModelFactory;
            _dto = dto;
        }

        public MetricDetailsReportModel Create(MetricDetailsReportOptionsViewModel optionsViewModel)
        {
            var metrics = new List<MetricDetailsReportItemModel>();

            // These must be assigned before the metrics are mapped, since the line mapping
            // dereferences them and they are null on a new instance.
            _displayOptionsViewModel = optionsViewModel.ReportOptionsModel;
            _roundSettings = optionsViewModel.DisplayRoundings;

            metrics.AddRange(CreateMetricModels(_dto.Metrics));

            var report = new MetricDetailsReportModel()
            {
                ReportInformation = _informationModelFactory.BuildModel(_dto.HasProjectWarnings, _dto.HasProjectErrors, _dto.ProjectTenderNumber, optionsViewModel.ReportOptionsModel),
                Metrics = metrics.ToArray()
            };

            return report;
        }

        private IEnumerable<MetricDetailsReportItemModel> CreateMetricModels(IEnumerable<MetricCalculationSheetReportDto> metrics)
        {
            // ToArray runs the mapping now, while the fields set in Create still hold this call's
            // options, instead of deferring it until the report is enumerated.
            return metrics.Select(CreateMetricModel).ToArray();
        }

        private MetricDetailsReportItemModel CreateMetricModel(MetricCalculationSheetReportDto metric)
        {
            return new MetricDetailsReportItemModel()
            {
                MetricId = metric.MetricId,
                MaximumValue = metric.MaximumValue,
                MetricName = metric.MetricName,
                MetricDescription = metric.MetricDescription,
                MinimumValue = metric.MinimumValue,
                ResultType = metric.ResultType,
                ResultValue = metric.ResultValue,
                CalculationSheets = CreateCalculationSheetModels(metric.CalculationSheetLines)
            };
        }

        private IEnumerable<MetricDetailsCalculationSheetReportItemModel> CreateCalculationSheetModels(
            IEnumerable<MetricCalculationSheetReportLineDto> dto)
        {
            return dto.Select(CreateCalculationSheetLineModel).ToArray();
        }

        private MetricDetailsCalculationSheetReportItemModel CreateCalculationSheetLineModel(
            MetricCalculationSheetReportLineDto dto)
        {
            // Total and line number are copied as supplied; only the formula depends on the
            // options.
            return new MetricDetailsCalculationSheetReportItemModel()
            {
                Description = dto.Description,
                Formula = _displayOptionsViewModel.ShowDefineValue
                    ? DisplayDefineValue.ConvertDefine(dto.Formula, dto.ReferencedDefines, _roundSettings.ReportQuantity)
                    : dto.Formula,
                LineNumber = dto.LineNumber,
                Total = dto.Total,
                IsBold = dto.Formatting.IsBold,
                IsItalics = dto.Formatting.IsItalics,
                IsUnderlined = dto.Formatting.IsUnderlined,
                Highlight = dto.Formatting.Highlight
            };
        }
    }
}
