using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Calculations;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates
{
    /// <summary>
    /// Result of one cost estimate line's client-side calculation. The usages and
    /// ReferencedDefines start empty.
    /// </summary>
    public class CostEstimateLineCalculationResultViewModel : ICostEstimateLineCalculationResult
    {
        public Guid Id { get; set; }

        public int LineNumber { get; set; }

        public IFormula<CostEstimateLineCalculationContext> CompiledFormula { get; set; }

        public decimal? CalculatedQuantity { get; set; }

        public decimal? CalculatedProduction { get; set; }

        public decimal? CalculatedNumber { get; set; }

        public decimal? ResourceQuantity { get; set; }

        public decimal? ResourceRate { get; set; }

        public decimal? Total { get; set; }

        public decimal? ContributionRate { get; set; }

        /// <summary>
        /// A define line only names a value for other lines, so it adds nothing itself.
        /// </summary>
        public bool IsContributingLine => !IsDefineLine;

        public bool IsSummationLine => CompiledFormula?.IsSummationFormula ?? false;

        public bool IsDefineLine => CompiledFormula?.IsDefineFormula ?? false;

        /// <summary>
        /// True when there is no formula to be wrong.
        /// </summary>
        public bool IsValidFormula => CompiledFormula?.IsValid ?? true;

        public Dictionary<string, IReferenceDefine> ReferencedDefines { get; } = new Dictionary<string, IReferenceDefine>();

        public string FormulaError { get; set; }

        public bool IsExcluded { get; set; }

        public bool LineIsExcludedFromFormulas => CompiledFormula?.ExcludesLineFromOtherFormulas ?? false;

        public ResourceUsage ResourceUsage { get; } = new ResourceUsage();

        public MatrixItemUsage MatrixItemUsage { get; } = new MatrixItemUsage();

        public Dictionary<Guid, ResourceUsage> ReferencedLineResourceUsage { get; set; } = new Dictionary<Guid, ResourceUsage>();
    }
}
