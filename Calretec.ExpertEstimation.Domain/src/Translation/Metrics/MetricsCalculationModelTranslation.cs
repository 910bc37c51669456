/*
 * Builds calculation models for a metric by pairing its definition domain model with an optional
 * stored result, and turns finished calculation models back into result domain models. The sheet
 * overload indexes the stored line results by line Id so each definition line picks up its own
 * result. A line with no matching result, or any line when the whole result is null, gets null for
 * compiled formula, total, referenced defines and error. The reverse direction maps the sheet's
 * lines in their existing order.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Models.Metrics;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Models.Calculation.Metrics;
using Calretec.ExpertEstimation.Domain.Translation.CostEstimates;
using Calretec.ExpertEstimation.Domain.Translation.Common;

namespace Calretec.ExpertEstimation.Domain.Translation.Metrics;

public static class MetricsCalculationModelTranslation
{
    public static IMetricCalculationModel ToCalculationModel(IMetricDomainModel domainModel, IMetricCalculationSheetCalculationResultDomainModel? resultDomainModel)
    {
        return new MetricCalculationModel(
            domainModel.Id,
            domainModel.Name,
            domainModel.Description,
            domainModel.Minimum,
            domainModel.Maximum,
            domainModel.ResultType,
            ToCalculationModel(domainModel.CalculationSheet, resultDomainModel));
    }
    
    public static IMetricCalculationSheetCalculationModel ToCalculationModel(
        IMetricCalculationSheetDomainModel domainModel, 
        IMetricCalculationSheetCalculationResultDomainModel? resultDomainModel)
    {
        // Stays null when no result was supplied; the ?. lookup below then hands null to every
        // line, so a sheet can be built from its definition alone.
        var lineResultsById = resultDomainModel?.LineResults.ToDictionaryWithCapacity(i => i.Id, i => i);
        
        return new MetricCalculationSheetCalculationModel(
            domainModel.Lines
                .Select(l => ToCalculationModel(l, lineResultsById?.GetValueOrDefault(l.Id))).ToArray());
    }
    
    public static IMetricCalculationSheetLineCalculationModel ToCalculationModel(IMetricCalculationSheetLineDomainModel domainModel, IMetricCalculationSheetLineCalculationResultDomainModel? resultDomainModel)
    {
        // Definition fields always come from domainModel; the four result-based arguments fall
        // back to null together when resultDomainModel is null.
        return new MetricCalculationSheetLineCalculationModel(
            domainModel.Id,
            domainModel.LineNumber,
            domainModel.Description,
            domainModel.Formula,
            resultDomainModel?.CompiledFormula,
            resultDomainModel?.Total,
            resultDomainModel?.ReferencedDefines.ToDictionaryWithCapacity(i => i.Key, i => i.Value.ToCalculationModel()),
            resultDomainModel?.FormulaError);
    }
    
    /// <summary>
    /// The metric's Id becomes the result's Id, and the metric-level Total is kept beside the
    /// per-line results.
    /// </summary>
    public static IMetricCalculationSheetCalculationResultDomainModel ToResultDomainModel(IMetricCalculationModel calculationModel)
    {
        return new MetricCalculationSheetCalculationResultDomainModel(
            calculationModel.Id,
            calculationModel.Total,
            calculationModel.CalculationSheet.Lines.Select(ToResultDomainModel).ToArray()
        );
    }

    
    /// <summary>
    /// With no compiled formula, both the summation-line and valid-formula flags come out false,
    /// e.g. a line whose formula never compiled is stored as neither.
    /// </summary>
    public static IMetricCalculationSheetLineCalculationResultDomainModel ToResultDomainModel(IMetricCalculationSheetLineCalculationModel calculationModel)
    {
        return new MetricCalculationSheetLineCalculationResultDomainModel(
            calculationModel.Id,
            calculationModel.LineNumber,
            calculationModel.CompiledFormula,
            calculationModel.Total,
            calculationModel.ReferencedDefines.ToDictionary(i => i.Key, i => i.Value.ToDomainModel()), 
            calculationModel.FormulaError,
            calculationModel.CompiledFormula?.IsSummationFormula ?? false,
            calculationModel.CompiledFormula?.IsValid ?? false);
    }
}
