/*
 * Converts metric detail report models into calculation sheet DTOs for the API. CreateMetrics maps
 * each metric to a sheet DTO, copies each of its sheet lines into a line DTO with formatting flags
 * and highlight, and copies each line's referenced defines into a new dictionary. Output arrays
 * and lists keep the input order.
 */
using Calretec.ExpertEstimation.WebServices.Shared;
using Calretec.ExpertEstimation.Extensions;
namespace Calretec.ExpertEstimation.Domain.Services.Dtos.Reports;

using System.Collections.Generic;
using System.Linq;
using ExpertEstimation.Dtos;
using ExpertEstimation.Dtos.Reports;
using Extensions;
using Interfaces;
using Models.Common;
using ReportModels.Metrics;

public class MetricsDetailReportDtoDomainService : DomainService, IMetricsDetailReportDtoDomainService
{
    public IEnumerable<MetricCalculationSheetReportDto> CreateMetrics(MetricDetailsReportModel[] metrics)
    {
        // ToArray materialises the DTOs eagerly, so the input is enumerated once, here.
        return metrics.Select(CreateCalculationSheetDto).ToArray();
    }

    /// <summary>
    /// Each line keeps its own Id and LineNumber. Lines are not renumbered or sorted.
    /// </summary>
    private static List<MetricCalculationSheetReportLineDto> CreateLineDto(IEnumerable<IMetricCalculationSheetLineReportModel> calculationSheetLineReportModel)
    {
        return calculationSheetLineReportModel.Select(line =>
            new MetricCalculationSheetReportLineDto(line.Id, line.LineNumber, line.Description, line.Total, line.Formula,
                CreateReferencedDefines(line.ReferencedDefines), line.IsBold, line.IsItalics, line.IsUnderlined, line.Highlight)).ToList();
    }

    private static MetricCalculationSheetReportDto CreateCalculationSheetDto(MetricDetailsReportModel metricSummary)
    {
        return new MetricCalculationSheetReportDto
        {
            MetricId = metricSummary.Id,
            MaximumValue = metricSummary.Maximum,
            MinimumValue = metricSummary.Minimum,
            MetricDescription = metricSummary.Description,
            MetricName = metricSummary.Name,
            ResultType = metricSummary.ResultType,
            ResultValue = metricSummary.Result,
            CalculationSheetLines = CreateLineDto(metricSummary.CalculationSheetLine),
        };
    }

    private static Dictionary<string, ReferencedDefineDto> CreateReferencedDefines(Dictionary<string, IReferencedDefineDomainModel> referencedDefines)
    {
        // A referenced-define map that IsNullOrEmpty reports as null or empty becomes a new empty
        // dictionary, so line DTOs are not given null here.
        if (referencedDefines.IsNullOrEmpty())
        {
            return new Dictionary<string, ReferencedDefineDto>();
        }

        // Keys are kept as they are, and each define's scope, name, description, reference and
        // value are copied field by field into a new DTO.
        return referencedDefines.ToDictionary(k => k.Key,
            v => new ReferencedDefineDto { Scope = v.Value.Scope, Name = v.Value.Name, Description = v.Value.Description, Reference = v.Value.Reference, Value = v.Value.Value });
    }
}
