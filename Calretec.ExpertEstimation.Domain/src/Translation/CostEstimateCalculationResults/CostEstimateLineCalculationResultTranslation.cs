/*
 * Copies every field of one cost estimate line result between the stored entity and the domain
 * model. Collections such as resource usage, matrix item usage and referenced defines are passed
 * on as the same references rather than copied here.
 */
using Calretec.ExpertEstimation.Domain.Entities.CostEstimateAggregate;
using Calretec.ExpertEstimation.Domain.Models.CostEstimates;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Translation.CostEstimateCalculationResults;

/// <summary>
/// Maps one cost estimate line's calculation result between the stored entity and the domain
/// model, in both directions.
/// </summary>
public static class CostEstimateLineCalculationResultTranslation
{
    /// <summary>
    /// All twenty-one values go across in constructor order, and the compiled formula is passed
    /// directly, unlike in the entity direction.
    /// </summary>
    public static ICostEstimateLineCalculationResultDomainModel ToDomainModel(this ICostEstimateLineCalculationResult lineResult) =>
        new CostEstimateLineCalculationResultDomainModel(
            lineResult.Id,
            lineResult.LineNumber,
            lineResult.CalculatedQuantity,
            lineResult.CalculatedProduction,
            lineResult.CalculatedNumber,
            lineResult.ResourceQuantity,
            lineResult.ResourceRate,
            lineResult.Total,
            lineResult.ContributionRate,
            lineResult.ResourceUsage,
            lineResult.MatrixItemUsage,
            lineResult.ReferencedDefines,
            lineResult.ReferencedLineResourceUsage,
            lineResult.FormulaError,
            lineResult.IsExcluded,
            lineResult.IsSummationLine,
            lineResult.IsValidFormula,
            lineResult.IsDefineLine,
            lineResult.LineIsExcludedFromFormulas,
            lineResult.IsContributingLine,
            lineResult.CompiledFormula);

    /// <summary>
    /// The formula flags are copied as they are; a compiled formula, when there is one, is set
    /// afterwards and works out the same flags from itself.
    /// </summary>
    public static ICostEstimateLineCalculationResult ToEntity(this ICostEstimateLineCalculationResultDomainModel lineResult)
    {
        // The entity constructor takes IsExcluded right after ContributionRate and IsValidFormula
        // last, so its arguments do not line up with the domain model's order by position.
        // FormulaError is not a constructor parameter and is set in the initializer.
        var entity = new CostEstimateLineCalculationResult(
            lineResult.Id,
            lineResult.LineNumber,
            lineResult.CalculatedQuantity,
            lineResult.CalculatedProduction,
            lineResult.CalculatedNumber,
            lineResult.ResourceQuantity,
            lineResult.ResourceRate,
            lineResult.Total,
            lineResult.ContributionRate,
            lineResult.IsExcluded,
            lineResult.ResourceUsage,
            lineResult.MatrixItemUsage,
            lineResult.ReferencedDefines,
            lineResult.ReferencedLineResourceUsage,
            lineResult.IsSummationLine,
            lineResult.IsDefineLine,
            lineResult.LineIsExcludedFromFormulas,
            lineResult.IsContributingLine,
            lineResult.IsValidFormula)
        {
            FormulaError = lineResult.FormulaError
        };

        // When there is no compiled formula the setter is not called, and the flags given to the
        // constructor stay as they are.
        if (lineResult.CompiledFormula != null)
        {
            entity.CompiledFormula = lineResult.CompiledFormula;
        }

        return entity;
    }
}
