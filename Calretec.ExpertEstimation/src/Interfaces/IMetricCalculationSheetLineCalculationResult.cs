/*
 * Calculated state of one metric sheet line: its compiled formula bound to the metric line
 * context, a nullable total, summation and formula-valid flags, and a settable error string.
 * ReferencedDefines maps a string to a ReferencedDefine from the calculated entities namespace.
 */
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Interfaces
{
    public interface IMetricCalculationSheetLineCalculationResult : ICalculationResult<IMetricCalculationSheetLine>, IGetPersisted
    {
        Guid Id { get; set; }
        int LineNumber { get; set; }
        IFormula<MetricCalculationSheetLineCalculationContext> CompiledFormula { get; set; }
        decimal? Total { get; set; }
        bool IsSummationLine { get; }
        bool IsValidFormula { get; }
        Dictionary<string, Calculations.CalculatedEntities.ReferencedDefine> ReferencedDefines { get; }
        string FormulaError { get; set; }
    }
}
