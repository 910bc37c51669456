/*
 * Builds the metric summary and metric detail reports for the project named in the request
 * context. Both public methods load the project, its messages, its metrics and its calculation
 * results by that project id. They keep only the metrics that have a result with the same Id, pair
 * each one with that result in a report model, and pass the models to a DTO service that shapes
 * the report. The detail report also attaches per-line calculation sheet models from
 * CreateCalculationSheetLineReportModel, which loads metrics and results again on its own and
 * picks each line's colour through GetHighlightColour.
 */
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Controller.Metrics;
using Calretec.ExpertEstimation.Domain.Services.Dtos.Reports;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.Formatting;
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.Dtos.Reports.Query;
using Calretec.ExpertEstimation.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Report
{
    public class MetricReportsDomainService : DomainService, IMetricReportsDomainService
    {
        private readonly IProjectRepository _projectRepository;
        private readonly IProjectMessagesQueryDomainService _projectMessagesQueryDomainService;
        private readonly IMetricsReportDtoDomainService _metricsReportDtoDomainService;
        private readonly IMetricsDetailReportDtoDomainService _metricsDetailReportDtoDomainService;
        private readonly IMetricsControllerService _metricsControllerService;
        private readonly IMetricsCalculationResultControllerService _metricsCalculationResultControllerService;

        public MetricReportsDomainService(IProjectRepository projectRepository,
            IProjectMessagesQueryDomainService projectMessagesQueryDomainService,
            IMetricsReportDtoDomainService metricsReportDtoDomainService,
            IMetricsControllerService metricsControllerService,
            IMetricsCalculationResultControllerService metricsCalculationResultControllerService,
            IMetricsDetailReportDtoDomainService metricsDetailReportDtoDomainService)
        {
            _projectRepository = projectRepository;
            _projectMessagesQueryDomainService = projectMessagesQueryDomainService;
            _metricsReportDtoDomainService = metricsReportDtoDomainService;
            _metricsControllerService = metricsControllerService;
            _metricsCalculationResultControllerService = metricsCalculationResultControllerService;
            _metricsDetailReportDtoDomainService = metricsDetailReportDtoDomainService;
        }

        public GetMetricSummaryReportResponse GetMetricSummaryReport(RequestBase<GetMetricSummaryReportRequest> request)
        {
            var projectId = request.CurrentContext.ProjectId;

            var project = _projectRepository.GetForRead(projectId);
            var myMessages = _projectMessagesQueryDomainService.GetProjectMessageDtos(projectId).ProjectMessages;
            var metrics = _metricsControllerService.GetForRead(projectId);
            var allMetricResults = _metricsCalculationResultControllerService.GetForRead(projectId);

            // Results are keyed by their Id, which is matched against metric Ids. A metric with no
            // result of the same Id is dropped from the report without any message.
            var metricResultsById = allMetricResults.ToDictionaryWithCapacity(i=>i.Id, i=> i);

            var metricSummaries = metrics.Where(met =>
            {
                return metricResultsById.ContainsKey(met.Id);
            }).Select(m => new Domain.ReportModels.Metrics.MetricSummaryReportModel(m, metricResultsById[m.Id])).ToArray();


            var reportDto = new MetricSummaryReportDto(myMessages, project.TenderNumber)
            {
                Metrics = _metricsReportDtoDomainService.CreateMetrics(metricSummaries).ToArray()
            };

            return new GetMetricSummaryReportResponse
            {
                ReportDto = reportDto
            };
        }

        public GetMetricDetailsReportResponse GetMetricDetailsReport(RequestBase<GetMetricDetailsReportRequest> request)
        {
            var projectId = request.CurrentContext.ProjectId;

            var project = _projectRepository.GetForRead(projectId);
            var myMessages = _projectMessagesQueryDomainService.GetProjectMessageDtos(projectId).ProjectMessages;
            var metrics = _metricsControllerService.GetForRead(projectId);
            var allMetricResults = _metricsCalculationResultControllerService.GetForRead(projectId);

            // This dictionary has an entry only for a metric that has a result and at least one
            // sheet line. The check below therefore uses an empty array for sheets with no lines,
            // because indexing the dictionary for such a metric would throw KeyNotFoundException.
            var metricCalculationSheetInfoById = CreateCalculationSheetLineReportModel(projectId, request.Request.FormattingSettings);
            var metricResultsById = allMetricResults.ToDictionaryWithCapacity(i => i.Id, i => i);

            var metricDetails = metrics.Where(met =>
            {
                return metricResultsById.ContainsKey(met.Id);
            }).Select(m => new Domain.ReportModels.Metrics.MetricDetailsReportModel(m, metricResultsById[m.Id],
                !m.CalculationSheet.Lines.Any() ? 
                Array.Empty<Domain.ReportModels.Metrics.MetricCalculationSheetLineReportModel>() : 
                metricCalculationSheetInfoById[m.Id])).ToArray();


                var reportDto = new MetricDetailsReportDto(myMessages, project.TenderNumber)
            {
                Metrics = _metricsDetailReportDtoDomainService.CreateMetrics(metricDetails).ToArray()
            };

            return new GetMetricDetailsReportResponse
            {
                ReportDto = reportDto
            };
        }

        /// <summary>
        /// Returns, for each metric that has a calculation result, its sheet lines as report models
        /// in the sheet's own line order. Metrics without a result are left out, and so are metrics
        /// whose sheet has no lines. The metrics and results are fetched here again rather than
        /// taken from the caller.
        /// </summary>
        private Dictionary<Guid, Domain.ReportModels.Metrics.IMetricCalculationSheetLineReportModel[]> CreateCalculationSheetLineReportModel(Guid projectId, FormattingDto formatting)
        {
            var metrics = _metricsControllerService.GetForRead(projectId);
            var calculationResults = _metricsCalculationResultControllerService.GetForRead(projectId).ToDictionaryWithCapacity(i => i.Id, i => i);

            var validCalculationSheets = metrics.Where(calcSheet => calculationResults.ContainsKey(calcSheet.Id));

            var metricCalculationSheetInfoById = new Dictionary<Guid, List<Domain.ReportModels.Metrics.IMetricCalculationSheetLineReportModel>>();

            foreach (var calc in validCalculationSheets)
            {
                // Line results are looked up by sheet line Id. A line with no matching result gets
                // a null result, and both flags below are then false.
                var calculationResultsById = calculationResults[calc.Id].LineResults.ToDictionaryWithCapacity(i => i.Id, i => i);

                foreach (var line in calc.CalculationSheet.Lines)
                {
                    var result = calculationResultsById.GetValueOrDefault(line.Id);
                    // Summation takes precedence over formula. For example, a result with
                    // IsValidFormula true and IsSummationLine true gives isFormula false and
                    // isSummation true, so it gets the summation colour.
                    var isFormula = result != null && result.IsValidFormula && !result.IsSummationLine;
                    var isSummation = result != null && result.IsSummationLine;

                    var highlight = GetHighlightColour(line, isFormula, isSummation, formatting);

                    var reportModel = new Domain.ReportModels.Metrics.MetricCalculationSheetLineReportModel(line, result)
                    {
                        Highlight = highlight
                    };

                    // The list for a metric is created on its first line only, which is why
                    // metrics with empty sheets never get an entry.
                    if (!metricCalculationSheetInfoById.ContainsKey(calc.Id)) metricCalculationSheetInfoById[calc.Id] = new List<Domain.ReportModels.Metrics.IMetricCalculationSheetLineReportModel>();
                    metricCalculationSheetInfoById[calc.Id].Add(reportModel);
                }
            }

            // The per-metric lists are turned into arrays to match the array type the report model
            // constructor takes.
            return metricCalculationSheetInfoById.ToDictionaryWithCapacity(kv => kv.Key, kv => kv.Value.ToArray());
        }

        /// <summary>
        /// Chooses a line colour in a fixed order: the line's own Highlight if it is set, then the
        /// formula colour, then the summation colour, otherwise null for no highlight. The
        /// formatting settings are read only when the line has no Highlight of its own and one of
        /// the flags is true.
        /// </summary>
        private SerializableColor GetHighlightColour(Domain.Models.Metrics.IMetricCalculationSheetLineDomainModel calculationSheetLine, bool isFormula, bool isSummation, FormattingDto formatting)
        {
            if(calculationSheetLine.Highlight != null)
            {
                return calculationSheetLine.Highlight;
            }

            if(isFormula)
            {
                return formatting.MetricCalculationFormulaHighlight;
            }

            if(isSummation)
            {
                return formatting.MetricCalculationSummationHighlight;
            }

            return null;
        }
    }
}
