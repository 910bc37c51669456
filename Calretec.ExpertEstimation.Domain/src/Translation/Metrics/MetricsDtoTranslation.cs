/*
 * Converts metric definitions and their calculation sheets to DTOs, optionally with calculated
 * totals, and converts those DTOs back into domain models. In the DTO direction, the metric passes
 * its sheet-level result down to the sheet conversion. The sheet conversion indexes line results
 * by Id and pairs each sheet line with its own result. The reverse direction drops all results and
 * keeps only definitions and formatting.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Domain.Models.Metrics;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.WebServices.Metrics;

namespace Calretec.ExpertEstimation.Domain.Translation.Metrics
{
	public static class MetricsDtoTranslation
	{
        /// <summary>
        /// Result is the sheet-level Total when a result is given, and null otherwise. The same
        /// result object is handed to the sheet conversion, which tolerates a null
        /// CalculationSheet.
        /// </summary>
        public static MetricDto ToDto(IMetricDomainModel domainModel, IMetricCalculationSheetCalculationResultDomainModel resultDomainModel = null)
		{
            return new MetricDto(
                 id: domainModel.Id,
                 name: domainModel.Name,
                 description: domainModel.Description,
                 minimum: domainModel.Minimum,
                 maximum: domainModel.Maximum,
                 resultType: domainModel.ResultType,
                 result: resultDomainModel?.Total,
                 calculationSheet: MetricsDtoTranslation.ToDto(
                     domainModel: domainModel.CalculationSheet,
                     resultDomainModel: resultDomainModel));
        }

        public static MetricCalculationSheetDto ToDto(IMetricCalculationSheetDomainModel domainModel, IMetricCalculationSheetCalculationResultDomainModel resultDomainModel = null)
        {
            // Indexes line results by their Id for lookup per line. With no result, the empty
            // dictionary gives every line a null total. For example, results {A: 5} against sheet
            // lines A and B give A a total of 5 and B a null total.
            var lineResultsById = resultDomainModel?.LineResults.ToDictionaryWithCapacity(
                lr => lr.Id,
                lr => lr) ?? new();

            // A null sheet or a null Lines collection yields an empty line array instead of
            // failing.
            var lineDtos = domainModel?.Lines
                ?.Select(l => MetricsDtoTranslation.ToDto(l, lineResultsById.GetValueOrDefault(l.Id)))
                ?.ToArray() ?? Array.Empty<MetricCalculationSheetLineDto>();

            return new MetricCalculationSheetDto(lineDtos);
        }

        /// <summary>
        /// Total is null when no result matched this line. Formatting flags and highlight are
        /// passed through as they are.
        /// </summary>
        public static MetricCalculationSheetLineDto ToDto(IMetricCalculationSheetLineDomainModel domainModel, IMetricCalculationSheetLineCalculationResultDomainModel resultDomainModel = null)
        {
            return new MetricCalculationSheetLineDto(
                id: domainModel.Id,
                lineNumber: domainModel.LineNumber,
                description: domainModel.Description,
                total: resultDomainModel?.Total,
                formula: domainModel.Formula,
                isItalics: domainModel.IsItalics,
                isBold: domainModel.IsBold,
                isUnderlined: domainModel.IsUnderlined,
                highlight: domainModel.Highlight);
        }

        /// <summary>
        /// A default Id is replaced with a new Guid. Any other Id is kept, so an existing metric
        /// keeps its identity. The DTO's result value is not carried back.
        /// </summary>
        public static IMetricDomainModel ToDomainModel(MetricDto dto)
        {
            return new MetricDomainModel(
                id: dto.Id == default ? Guid.NewGuid() : dto.Id,
                name: dto.Name,
                description: dto.Description,
                minimum: dto.Minimum,
                maximum: dto.Maximum,
                resultType: dto.ResultType,
                calculationSheet: MetricsDtoTranslation.ToDomainModel(dto.CalculationSheet));
        }

        /// <summary>
        /// Unlike the DTO direction, this has no null guard, so dto.Lines must be non-null. Lines
        /// are converted in their given order.
        /// </summary>
        public static IMetricCalculationSheetDomainModel ToDomainModel(MetricCalculationSheetDto dto)
        {
            return new MetricCalculationSheetDomainModel(
                dto.Lines.Select(MetricsDtoTranslation.ToDomainModel).ToArray());
        }

        /// <summary>
        /// Formatting is read from the DTO's nested Formatting object, which must be non-null.
        /// Unlike the metric Id, the line Id is kept as given.
        /// </summary>
        public static IMetricCalculationSheetLineDomainModel ToDomainModel(MetricCalculationSheetLineDto dto)
        {
            return new MetricCalculationSheetLineDomainModel(
                id: dto.Id,
                lineNumber: dto.LineNumber,
                description: dto.Description,
                formula: dto.Formula,
                isItalics: dto.Formatting.IsItalics,
                isBold: dto.Formatting.IsBold,
                isUnderlined: dto.Formatting.IsUnderlined,
                highlight: dto.Formatting.Highlight);
        }
    }
}
