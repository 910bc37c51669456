/*
 * Converts stored metric calculation results between their entity form and their domain model
 * form, at both sheet and line level. Each sheet conversion maps its line results through the
 * matching line overload. The entity direction tolerates missing collections by substituting empty
 * ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.MetricCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Models.Metrics;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Domain.Translation.CostEstimates;
using Calretec.ExpertEstimation.Domain.Translation.Common;

namespace Calretec.ExpertEstimation.Domain.Translation.Metrics;

public static class MetricsCalculationResultDomainModelTranslation
{
    public static IMetricCalculationSheetCalculationResultDomainModel ToDomainModel(IMetricCalculationSheetCalculationResult result) => new MetricCalculationSheetCalculationResultDomainModel(
        result.Id,
        result.Total,
        result.LineResults.Select(ToDomainModel).ToArray());

    /// <summary>
    /// The summation and valid-formula flags are copied as stored rather than recomputed from the
    /// compiled formula.
    /// </summary>
    public static IMetricCalculationSheetLineCalculationResultDomainModel ToDomainModel(IMetricCalculationSheetLineCalculationResult result) => new MetricCalculationSheetLineCalculationResultDomainModel(
        result.Id,
        result.LineNumber,
        result.CompiledFormula,
        result.Total,
        result.ReferencedDefines.ToDictionaryWithCapacity(i => i.Key, i => i.Value.ToDomainModel()),
        result.FormulaError,
        result.IsSummationLine,
        result.IsValidFormula);
    
    /// <summary>
    /// A null LineResults becomes an empty array, so the entity always receives a line collection.
    /// The entity constructor takes the lines before the total.
    /// </summary>
    public static IMetricCalculationSheetCalculationResult ToEntity(IMetricCalculationSheetCalculationResultDomainModel domainModel) => new MetricCalculationSheetCalculationResult(
        domainModel.Id,
        domainModel.LineResults?.Select(ToEntity).ToArray() ?? Array.Empty<IMetricCalculationSheetLineCalculationResult>(),
        domainModel.Total);
    
    /// <summary>
    /// A null ReferencedDefines becomes an empty dictionary. The values passed are Id, line number,
    /// total, defines and the four flags; the compiled formula and formula error are not among
    /// them.
    /// </summary>
    public static IMetricCalculationSheetLineCalculationResult ToEntity(IMetricCalculationSheetLineCalculationResultDomainModel domainModel) => new MetricCalculationSheetLineCalculationResult(
        domainModel.Id,
        domainModel.LineNumber,
        domainModel.Total,
        domainModel.ReferencedDefines?.ToDictionaryWithCapacity(i => i.Key, i => i.Value.ToEntity()) ?? new Dictionary<string, Calculations.CalculatedEntities.ReferencedDefine>(),
        domainModel.IsSummationLine,
        domainModel.LineIsExcludedFromFormulas,
        domainModel.IsContributingLine,
        domainModel.IsValidFormula);
}
