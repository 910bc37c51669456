/*
 * Holds the calculation outcome for one take-off line. It stores the compiled formula, total,
 * attribute values, messages and referenced defines, and derives three flags from the compiled
 * formula.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Calculations;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ProjectMessageTypes;

namespace Calretec.ExpertEstimation.Client.ViewModels.TakeOffs
{
    public class TakeOffLineCalculationResultViewModel : ITakeOffLineCalculationResult
    {
        /// <summary>
        /// Messages and ReferencedDefines start empty and have private setters, so callers fill
        /// these same instances.
        /// </summary>
        public TakeOffLineCalculationResultViewModel()
        {
            Messages = new List<ProjectMessage>();
            ReferencedDefines = new Dictionary<string, IReferenceDefine>();
        }

        public Guid Id { get; set; }

        public int LineNumber { get; set; }

        public IFormula<TakeOffLineCalculationContext>? CompiledFormula { get; set; }

        public decimal? Total { get; set; }

        public IDictionary<string, decimal?>? AttributeValues { get; set; }

        public IList<ProjectMessage> Messages { get; private set; }

        public Dictionary<string, IReferenceDefine> ReferencedDefines { get; private set; }

        public string? FormulaError { get; set; }

        /// <summary>
        /// Both this flag and LineIsExcludedFromFormulas are false when there is no compiled
        /// formula.
        /// </summary>
        public bool IsSummationLine =>
            CompiledFormula is not null
            && CompiledFormula.IsSummationFormula;

        public bool LineIsExcludedFromFormulas =>
            CompiledFormula is not null
            && CompiledFormula.ExcludesLineFromOtherFormulas;

        /// <summary>
        /// Because &amp;&amp; binds tighter than ||, a line contributes when it has no compiled
        /// formula, or when its formula is neither a summation nor excluded. A summation line
        /// therefore does not contribute.
        /// </summary>
        public bool IsContributingLine =>
            CompiledFormula is null
            || IsSummationLine == false
            && LineIsExcludedFromFormulas == false;

        public string Unit { get; set; }
    }
}
