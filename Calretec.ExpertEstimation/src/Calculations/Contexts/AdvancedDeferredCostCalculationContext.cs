/*
 * Holds the inputs for an advanced deferred cost calculation: the models passed in at
 * construction, stored as given, and a settable unbalanced amount that is zero until something
 * assigns it.
 */
using System.Collections.Generic;

using Calretec.ExpertEstimation.Calculations.Calculators.AdvancedDeferredCost;

namespace Calretec.ExpertEstimation.Calculations.Contexts
{
    public class AdvancedDeferredCostCalculationContext : IAdvancedDeferredCostCalculationContext
    {
        public AdvancedDeferredCostCalculationContext(IEnumerable<IAdvancedDeferredCostCalculationModel> calculationModels)
        {
            CalculationModels = calculationModels;
        }

        public IEnumerable<IAdvancedDeferredCostCalculationModel> CalculationModels { get; }
        public decimal UnbalancedAmount { get; set; }
    }
}
