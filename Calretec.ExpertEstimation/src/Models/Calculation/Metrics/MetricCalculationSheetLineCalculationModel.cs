/*
 * Holds one line of a metric calculation sheet: its formula text, the compiled formula with its
 * total or error, the defines the formula refers to, formatting flags, and resource usage counts.
 * The short constructor sets only identity and text, and the long one chains to it before adding
 * compiled results. Only SetLineResourceUsageReference can set the resource usage counts.
 */
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions;
using Calretec.ExpertEstimation.Dtos.Formatting;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Models.Calculation.Common;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Models.Calculation.Metrics
{
    public class MetricCalculationSheetLineCalculationModel : IMetricCalculationSheetLineCalculationModel
    {
        /// <summary>
        /// Runs the basic constructor first. The empty ReferencedDefines it creates is then
        /// replaced below.
        /// </summary>
        public MetricCalculationSheetLineCalculationModel(
            Guid id,
            int lineNumber,
            string description,
            string formula,
            IFormula<Calculations.Contexts.MetricCalculationSheetLineCalculationContext> compiledFormula,
            decimal? total,
            Dictionary<string, IReferencedDefineCalculationModel> referencedDefines,
            string formulaError)
            : this(id, lineNumber, description, formula)
        {
            CompiledFormula = compiledFormula;
            Total = total;
            // A null map becomes empty, so callers can look up or add defines without a null
            // check.
            ReferencedDefines = referencedDefines ?? new Dictionary<string, IReferencedDefineCalculationModel>();
            FormulaError = formulaError;
        }

        public MetricCalculationSheetLineCalculationModel(Guid id, int lineNumber, string description, string formula)
        {
            Id = id;
            LineNumber = lineNumber;
            Description = description;
            Formula = formula;
            ReferencedDefines = new Dictionary<string, IReferencedDefineCalculationModel>();
        }
        public Guid Id { get; set; }
        public int LineNumber { get; set; }
        public string Description { get; set; }
        public string Formula { get; set; }
        public IFormula<Calculations.Contexts.MetricCalculationSheetLineCalculationContext> CompiledFormula { get; set; }
        public decimal? Total { get; set; }
        /// <summary>
        /// Get-only: the dictionary reference is fixed after construction, but entries can still be
        /// added or removed.
        /// </summary>
        public Dictionary<string, IReferencedDefineCalculationModel> ReferencedDefines { get; }
        public string FormulaError { get; set; }
        public ResourceUsageReference LineResourceUsageReference { get; private set; }
        public int CostScheduleItemCount { get; private set; }
        public int ResourceCount { get; private set; }
        public bool IsItalics { get; set; }
        public bool IsBold { get; set; }
        public bool IsUnderlined { get; set; }
        public SerializableColor Highlight { get; set; }
        /// <summary>
        /// The two counts are read once here, so CostScheduleItemCount and ResourceCount keep these
        /// values even if the reference's own counts change later. A null argument throws
        /// NullReferenceException on the next line, after LineResourceUsageReference has already
        /// been set to null.
        /// </summary>
        public void SetLineResourceUsageReference(ResourceUsageReference resourceUsageReference)
        {
            LineResourceUsageReference = resourceUsageReference;
            CostScheduleItemCount = resourceUsageReference.CostScheduleItemCount;
            ResourceCount = resourceUsageReference.ResourceCount;
        }
    }
}
