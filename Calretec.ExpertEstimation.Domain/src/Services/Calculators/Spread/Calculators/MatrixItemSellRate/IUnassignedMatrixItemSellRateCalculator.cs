/*
 * Declares the sell rate step for matrix items without assignments. It receives those items
 * alongside the ones that have assignments, plus the shared context.
 */
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.MatrixItemSellRate
{
    public interface IUnassignedMatrixItemSellRateCalculator
    {
        void Calculate(IEnumerable<IMatrixItemSellRateCalculatorItemContext> withoutAssignments, IEnumerable<IMatrixItemSellRateCalculatorItemContext> withAssignments, ISpreadCalculatorContext context);
    }
}
