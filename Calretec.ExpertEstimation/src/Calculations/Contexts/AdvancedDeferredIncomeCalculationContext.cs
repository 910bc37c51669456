/*
 * Holds the inputs for an advanced deferred income calculation: the models and contract value,
 * both fixed at construction, plus an unbalanced amount that is the only settable property and is
 * zero until assigned.
 */
using System.Collections.Generic;

using Calretec.ExpertEstimation.Calculations.Calculators.AdvancedDeferredIncome;

namespace Calretec.ExpertEstimation.Calculations.Contexts
{
    public class AdvancedDeferredIncomeCalculationContext : IAdvancedDeferredIncomeCalculationContext
    {
        public AdvancedDeferredIncomeCalculationContext(IEnumerable<IAdvancedDeferredIncomeCalculationModel> calculationModels, decimal contractValue)
        {
            CalculationModels = calculationModels;
            ContractValue = contractValue;
        }

        public IEnumerable<IAdvancedDeferredIncomeCalculationModel> CalculationModels { get; }

        public decimal ContractValue { get; }

        public decimal UnbalancedAmount { get; set; }
    }
}
