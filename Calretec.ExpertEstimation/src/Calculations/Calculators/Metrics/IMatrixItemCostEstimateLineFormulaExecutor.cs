namespace Calretec.ExpertEstimation.Calculations.Calculators.Metrics
{
    /// <summary>
    /// The cost estimate line formula executor for matrix item cost estimates, whose lines run on a
    /// matrix item calculation context.
    /// </summary>
    public interface IMatrixItemCostEstimateLineFormulaExecutor : ICostEstimateLineFormulaExecutor
    {
    }
}
