/*
 * Calculated state of one cost estimate line: its compiled formula bound to the line context, and
 * calculated quantity, production and number, resource quantity and rate, total and contribution
 * rate, all nullable. It also accumulates resource, matrix item and referenced line usage, and
 * flags whether the line is contributing, summation or define and whether its formula is valid.
 */
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Interfaces
{
    public interface ICostEstimateLineCalculationResult : ICalculationResult<ICostEstimateLine>, IAccumulateResourceUsage, IAccumulateMatrixItemUsage, IAccumulateReferencedLineResourceUsage, IGetPersisted
    {
        System.Guid Id { get; set; }
        int LineNumber { get; set; }
        IFormula<CostEstimateLineCalculationContext> CompiledFormula { get; set; }
        decimal? CalculatedQuantity { get; set; }
        decimal? CalculatedProduction { get; set; }
        decimal? CalculatedNumber { get; set; }
        decimal? ResourceQuantity { get; set; }
        decimal? ResourceRate { get; set; }
        decimal? Total { get; set; }
        decimal? ContributionRate { get; set; }
        bool IsContributingLine { get; }
        bool IsSummationLine { get; }
        bool IsDefineLine { get; }
        bool IsValidFormula { get; }
        Dictionary<string, IReferenceDefine> ReferencedDefines { get; }
        string FormulaError { get; set; }
        bool IsExcluded { get; set; }
        bool LineIsExcludedFromFormulas { get; }
    }
}
