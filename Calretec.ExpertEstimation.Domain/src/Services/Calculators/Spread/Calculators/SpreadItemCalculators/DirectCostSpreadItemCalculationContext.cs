/*
 * Wraps a direct schedule item in the shared spread item context and exposes the base context's
 * SpreadItem again through the direct-cost interface property DirectCostSpreadItem.
 */
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadItemCalculators
{
    public class DirectCostSpreadItemCalculationContext : SpreadItemCalculatorContext, IDirectCostSpreadItemCalculatorContext
    {
        public DirectCostSpreadItemCalculationContext(IDirectScheduleItemForSpreadCalculations spreadItem) : base(spreadItem)
        {
        }

        #region IDirectCostSpreadItemCalculatorContext

        public IDirectScheduleItemForSpreadCalculations DirectCostSpreadItem => SpreadItem;

        #endregion
    }
}
