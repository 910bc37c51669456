/*
 * One metric sheet line during calculation: its text formula and compiled formula, a nullable
 * total and error text, the defines it references keyed by name, a resource usage reference,
 * counts and formatting.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions;
using Calretec.ExpertEstimation.Dtos.Formatting;
using Calretec.ExpertEstimation.Models.Calculation.Common;

namespace Calretec.ExpertEstimation.Models.Calculation.Metrics
{
    public interface IMetricCalculationSheetLineCalculationModel
    {
        Guid Id { get; set; }

        int LineNumber { get; set; }

        string Description { get; set; }

        string Formula { get; set; }

        IFormula<MetricCalculationSheetLineCalculationContext> CompiledFormula { get; set; }

        decimal? Total { get; set; }

        /// <summary>
        /// This property has no setter, so callers fill this dictionary in place instead of
        /// replacing it.
        /// </summary>
        Dictionary<string, IReferencedDefineCalculationModel> ReferencedDefines { get; }

        string FormulaError { get; set; }

        /// <summary>
        /// This has no setter, so this interface changes it only through
        /// SetLineResourceUsageReference.
        /// </summary>
        ResourceUsageReference LineResourceUsageReference { get; }
        int CostScheduleItemCount { get; }

        int ResourceCount { get; }
        void SetLineResourceUsageReference(ResourceUsageReference resourceUsageReference);
        bool IsItalics { get; set; }
        bool IsBold { get; set; }
        bool IsUnderlined { get; set; }
        /// <summary>
        /// Highlight here uses the serializable colour type, not the nullable WPF colour used on
        /// estimate lines.
        /// </summary>
        SerializableColor Highlight { get; set; }
    }
}
