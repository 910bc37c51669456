/*
 * Supplies advanced deferred cost models as an enumerable. UnbalancedAmount is the only settable
 * member, so it is the one value a calculation can write back.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Calculations.Calculators.AdvancedDeferredCost;

namespace Calretec.ExpertEstimation.Calculations.Contexts
{
    public interface IAdvancedDeferredCostCalculationContext
    {
        IEnumerable<IAdvancedDeferredCostCalculationModel> CalculationModels { get; }
        decimal UnbalancedAmount { get; set; }
    }
}
