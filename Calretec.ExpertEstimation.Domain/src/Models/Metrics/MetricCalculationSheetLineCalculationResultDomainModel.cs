/*
 * Holds the calculated result of one metric calculation sheet line: its id and number, the
 * compiled formula, the total, the referenced defines, the formula error, and the summation and
 * validity flags. Whether the line is excluded from other formulas, and whether it contributes,
 * are worked out on each read from the compiled formula and the summation flag.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage;
using Calretec.ExpertEstimation.Domain.Models.Common;

namespace Calretec.ExpertEstimation.Domain.Models.Metrics
{
    public class MetricCalculationSheetLineCalculationResultDomainModel : IMetricCalculationSheetLineCalculationResultDomainModel
    {
        public MetricCalculationSheetLineCalculationResultDomainModel(Guid id, int lineNumber,
            IFormula<MetricCalculationSheetLineCalculationContext> compiledFormula, decimal? total,
            Dictionary<string, IReferencedDefineDomainModel> referencedDefines, string formulaError, bool isSummationLine, 
            bool isValidFormula)
        {
            Id = id;
            LineNumber = lineNumber;
            CompiledFormula = compiledFormula;
            Total = total;
            // A null dictionary becomes an empty one, so ReferencedDefines is never null.
            ReferencedDefines = referencedDefines ?? new Dictionary<string, IReferencedDefineDomainModel>();
            FormulaError = formulaError;
            IsSummationLine = isSummationLine;
            IsValidFormula = isValidFormula;
        }

        public Guid Id { get; set; }

        public int LineNumber { get; set; }

        public IFormula<MetricCalculationSheetLineCalculationContext> CompiledFormula { get; set; }

        public decimal? Total { get; set; }

        public bool IsSummationLine { get; set; }

        public bool LineIsExcludedFromFormulas =>
            CompiledFormula != null && CompiledFormula.ExcludesLineFromOtherFormulas;

        /// <summary>
        /// A line with no compiled formula always contributes. Otherwise it contributes only when
        /// it is neither a summation line nor excluded, so a non-summation line whose formula
        /// excludes it from other formulas gives false.
        /// </summary>
        public bool IsContributingLine => CompiledFormula == null || !IsSummationLine && !LineIsExcludedFromFormulas;

        public bool IsValidFormula { get; set; }

        public Dictionary<string, IReferencedDefineDomainModel> ReferencedDefines { get; }

        public string FormulaError { get; set; }
    }
}
