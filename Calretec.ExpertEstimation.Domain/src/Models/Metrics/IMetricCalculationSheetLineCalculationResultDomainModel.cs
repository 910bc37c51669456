/*
 * Per-line result of a metric calculation sheet. It holds the line's id and number, its formula
 * compiled against a MetricCalculationSheetLineCalculationContext, and the resulting total or
 * formula error, with read-only flags for how the line takes part in formulas.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage;
using Calretec.ExpertEstimation.Domain.Models.Common;

namespace Calretec.ExpertEstimation.Domain.Models.Metrics
{
    public interface IMetricCalculationSheetLineCalculationResultDomainModel
    {
        Guid Id { get; set; }
        int LineNumber { get; set; }
        IFormula<MetricCalculationSheetLineCalculationContext> CompiledFormula { get; set; }
        decimal? Total { get; set; }
        bool IsSummationLine { get; }
        bool LineIsExcludedFromFormulas { get; }
        bool IsContributingLine { get; }
        bool IsValidFormula { get; }
        /// <summary>
        /// Defines are keyed by string and reachable only through the getter, so callers change the
        /// dictionary in place.
        /// </summary>
        Dictionary<string, IReferencedDefineDomainModel> ReferencedDefines { get; }
        string FormulaError { get; set; }
    }
}
