using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Calculations.Calculators
{
    /// <summary>
    /// A <see cref="ICostEstimateLineFormulaExecutor"/> the executes the cost estimate line formula
    /// on a <see cref="CostEstimateLineCalculationContext"/>.
    /// </summary>
    /// <inheritdoc />
    public class CostEstimateLineFormulaExecutor : CostEstimateLineFormulaExecutorBase
        <CostEstimateLineCalculationContext>
    {
        /// <inheritdoc />
        protected override CostEstimateLineCalculationContext BuildCostEstimateLineCalculationContext(
            ICostEstimateCalculationContext costEstimateContext, 
            ICostEstimateLineCalculationResult line)
        {
            // Adds nothing beyond choosing the plain line context; the shared base does the work.
            return new CostEstimateLineCalculationContext(costEstimateContext, line);
        }
    }
}
