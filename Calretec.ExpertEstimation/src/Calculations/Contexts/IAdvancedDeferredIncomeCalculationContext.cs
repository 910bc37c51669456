/*
 * Same shape as the deferred cost context plus a read-only ContractValue. The models can only be
 * enumerated, and UnbalancedAmount is the single member a calculation can set.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Calculations.Calculators.AdvancedDeferredIncome;

namespace Calretec.ExpertEstimation.Calculations.Contexts
{
    public interface IAdvancedDeferredIncomeCalculationContext
    {
        IEnumerable<IAdvancedDeferredIncomeCalculationModel> CalculationModels { get; }
        decimal ContractValue { get; }
        decimal UnbalancedAmount { get; set; }
    }
}
