using System;
using Calretec.ExpertEstimation.Calculations.Calculators.Metrics;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Calculations.Calculators
{
    /// <summary>
    /// A <see cref="ICostEstimateLineFormulaExecutor"/> the executes the cost estimate line formula
    /// on a <see cref="MatrixItemCostEstimateLineCalculationContext"/>. This is used specifically for the
    /// Metrics 'engine' where matrix items are calculated.
    /// </summary>
    /// <inheritdoc />
    public class MatrixItemCostEstimateLineFormulaExecutor
        : CostEstimateLineFormulaExecutorBase
            <MatrixItemCostEstimateLineCalculationContext>,
            IMatrixItemCostEstimateLineFormulaExecutor
    {
        /// <inheritdoc />
        protected override MatrixItemCostEstimateLineCalculationContext BuildCostEstimateLineCalculationContext(
            ICostEstimateCalculationContext costEstimateContext, ICostEstimateLineCalculationResult line)
        {
            // This executor needs the matrix item calculation context, and any other context type
            // is rejected by throwing.
            if (!(costEstimateContext is MatrixItemCostEstimateCalculationContext matrixItemCostEstimateContext))
            {
                // Thrown inside the base Execute try block, but not caught there because it is not
                // a ParserException.
                throw new InvalidOperationException("You must use a MatrixItemCalculationContext for this formula executor");
            }

            return new MatrixItemCostEstimateLineCalculationContext(matrixItemCostEstimateContext, line);
        }
    }
}
