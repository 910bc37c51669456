/*
 * Reports where a global define is used by the calculation sheets of a project's metrics. Results
 * are a "Metrics" section with one child per metric and one entry per sheet line. A line is chosen
 * from its stored calculation result, which must list the define as referenced with global scope.
 * The regex only supplies the count, taken from that line's formula.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Calretec.ExpertEstimation.Domain.Models.Metrics;
using Calretec.ExpertEstimation.Domain.Services.Controller.Metrics;
using Calretec.ExpertEstimation.Dtos.Analysis.GlobalDefines;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Analysis.GlobalDefineUsageStrategies
{
    public class MetricStrategy : StrategyBase
    {
        private readonly IMetricsControllerService _metricControllerService;
        private readonly IMetricsCalculationResultControllerService _metricCalculationResultsControllerService;

        public MetricStrategy(
            IMetricsControllerService metricControllerService,
            IMetricsCalculationResultControllerService metricCalculationResultsControllerService)
        {
            _metricControllerService = metricControllerService;
            _metricCalculationResultsControllerService = metricCalculationResultsControllerService;
        }

        public override int Order => 8;

        public override IEnumerable<GlobalDefineUseDto> GetUsage(Guid projectId, string globalDefineName, Regex regex)
        {
            var sectionId = Guid.NewGuid();
            var sectionName = "Metrics";
            return GenerateSectionResult(sectionId, GenerateMetricResults(sectionId, projectId, globalDefineName, regex), sectionName);
        }

        private List<GlobalDefineUseDto> GenerateMetricResults(Guid sectionId, Guid projectId, string globalDefineName, Regex regex)
        {
            var results = new List<GlobalDefineUseDto>();
            var allMetrics = _metricControllerService.GetForRead(projectId);
            // Indexes results by Id so each metric finds its own; ToDictionary throws if two
            // results share an Id.
            var metricCalculationResult =
                _metricCalculationResultsControllerService.GetForRead(projectId)
                    .ToDictionary(i => i.Id);

            allMetrics.ForEach(metric =>
            {
                // A metric with no stored calculation result is skipped, even if its formulas
                // mention the name.
                if (!metricCalculationResult.TryGetValue(metric.Id, out var calculationResult))
                    return;

                results.AddRange(GenerateSectionResult(metric.Id,
                    GenerateMetricResult(metric.Id,
                        metric.CalculationSheet.Lines.ToDictionary(i => i.LineNumber, i => i.Formula),
                        calculationResult.LineResults, globalDefineName, regex), metric.Name, sectionId));
            });

            return results;
        }

        private List<GlobalDefineUseDto> GenerateMetricResult(Guid parentId,
            Dictionary<int, string> formulaLookup,
            List<IMetricCalculationSheetLineCalculationResultDomainModel> lineResults,
            string globalDefineName,
            Regex regularExpression)
        {
            var results = new List<GlobalDefineUseDto>();
            lineResults.ForEach(lineResult =>
            {
                if (lineResult.ReferencedDefines.TryGetValue(globalDefineName, out var value))
                {
                    // A reference with another scope, such as a local define of the same name, is
                    // not a global use.
                    if (value.Scope != DefinedValueType.GlobalDefine)
                        return;

                    // Throws KeyNotFoundException if the sheet has no line with this number. The
                    // entry is added even when the count is 0.
                    var count = regularExpression.Matches(formulaLookup[lineResult.LineNumber]).Count;
                    results.Add(new GlobalDefineUseDto(lineResult.Id, parentId,
                        "Calculation Sheet Line Number {0}".FormatWith(lineResult.LineNumber), count, true));
                }
            });

            return results;
        }
    }
}
