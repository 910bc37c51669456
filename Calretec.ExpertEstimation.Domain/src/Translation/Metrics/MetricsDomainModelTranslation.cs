/*
 * Converts metric definitions (name, bounds, result type and a calculation sheet of formula lines)
 * between entities and domain models, recursing from metric to sheet to lines in both directions.
 * On the way to the domain model, each line's Formatting object is flattened into four separate
 * style values; on the way back those values are passed to the line entity individually. Missing
 * line collections become empty arrays in both directions.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Models.Metrics;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Translation.Metrics;

public static class MetricsDomainModelTranslation
{
    public static IMetricDomainModel ToDomainModel(IMetric metric) => new MetricDomainModel(
            metric.Id,
            metric.Name,
            metric.Description,
            metric.Minimum,
            metric.Maximum,
            metric.ResultType,
            ToDomainModel(metric.CalculationSheet));

    /// <summary>
    /// A sheet whose Lines is null becomes a domain sheet with no lines.
    /// </summary>
    public static IMetricCalculationSheetDomainModel ToDomainModel(IMetricCalculationSheet metricCalculationSheet) => new MetricCalculationSheetDomainModel(
            metricCalculationSheet.Lines?.Select(ToDomainModel).ToArray() ?? Array.Empty<IMetricCalculationSheetLineDomainModel>());

    /// <summary>
    /// The line's Formatting object is read directly for italics, bold, underline and highlight.
    /// </summary>
    public static IMetricCalculationSheetLineDomainModel ToDomainModel(IMetricCalculationSheetLine metricCalculationSheetLine) => new MetricCalculationSheetLineDomainModel(
            metricCalculationSheetLine.Id,
            metricCalculationSheetLine.LineNumber,
            metricCalculationSheetLine.Description,
            metricCalculationSheetLine.Formula,
            metricCalculationSheetLine.Formatting.IsItalics,
            metricCalculationSheetLine.Formatting.IsBold,
            metricCalculationSheetLine.Formatting.IsUnderlined,
            metricCalculationSheetLine.Formatting.Highlight);

    /// <summary>
    /// The sheet is converted through the overload below, which also accepts a null sheet.
    /// </summary>
    public static IMetric ToEntity(IMetricDomainModel domainModel) => new Entities.MetricsAggregate.Metric(
            domainModel.Id,
            domainModel.Name,
            domainModel.Description,
            domainModel.Minimum,
            domainModel.Maximum,
            domainModel.ResultType,
            ToEntity(domainModel.CalculationSheet));

    /// <summary>
    /// Both a null domain sheet and a null Lines collection yield an entity sheet with no lines.
    /// </summary>
    public static Entities.MetricsAggregate.MetricCalculationSheet ToEntity(IMetricCalculationSheetDomainModel domainModel) => new(
            domainModel?.Lines?.Select(ToEntity).ToArray() ?? Array.Empty<Entities.MetricsAggregate.MetricCalculationSheetLine>());

    /// <summary>
    /// Highlight is cast explicitly to SerializableColor, the type the line entity constructor
    /// takes.
    /// </summary>
    public static Entities.MetricsAggregate.MetricCalculationSheetLine ToEntity(IMetricCalculationSheetLineDomainModel domainModel) => new(
            domainModel.Id,
            domainModel.LineNumber,
            domainModel.Description,
            domainModel.Formula,
            domainModel.IsItalics,
            domainModel.IsBold,
            domainModel.IsUnderlined,
            (Dtos.Formatting.SerializableColor)domainModel.Highlight);
}
