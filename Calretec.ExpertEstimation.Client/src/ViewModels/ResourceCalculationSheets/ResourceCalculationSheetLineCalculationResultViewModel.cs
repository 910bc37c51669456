/*
 * Holds what a calculation sheet line's calculation produced: the compiled formula, its result or
 * error, its totals and the defines it refers to, with the summation flag read from the compiled
 * formula.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Calculations;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Client.ViewModels.ResourceCalculationSheets
{
    /// <summary>
    /// Result of one calculation sheet line's calculation. ReferencedDefines starts empty and
    /// cannot be replaced from outside.
    /// </summary>
    public class ResourceCalculationSheetLineCalculationResultViewModel : IResourceCalculationSheetLineCalculationResult
    {
        public Guid Id { get; set; }

        public int LineNumber { get; set; }

        public IFormula<ResourceCalculationSheetLineCalculationContext> CompiledFormula { get; set; }

        public decimal? Total { get; set; }

        public decimal? FormulaResult { get; set; }

        /// <summary>
        /// False while no formula is compiled, so a line not yet calculated is never treated as a
        /// summation line, whatever its formula text.
        /// </summary>
        public bool IsSummationLine => CompiledFormula is not null && CompiledFormula.IsSummationFormula;

        public Dictionary<string, IReferenceDefine> ReferencedDefines { get; } = new Dictionary<string, IReferenceDefine>();

        public string FormulaError { get; set; }

        public decimal? Value { get; set; }
    }
}
