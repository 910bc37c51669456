using System.Linq;
using Calretec.ExpertEstimation.Domain.Enumerations;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Calculators.IncomeRedistributer.Steps
{
    /// <summary>
    /// OH has been redistributed, remove OH costs from the income but not OH margins because those are still income
    /// </summary>
    public class CodeSetIncomeRedistributionOverheadRemovalStep : ICodeSetIncomeRedistributerStep, IAmACodeAllocationCalculatorDependency
    {
        public Domain.Enumerations.CodeSetIncomeRedistributerStep Step =>
            CodeSetIncomeRedistributerStep.OverheadCostRemoval;

        public void Execute(ICodeSetResourceUsageCalculatorContext context,
                            IIncomeRedistributionCalculatorContext redistributionContext)
        {
            //  We only remove CD ohs
            foreach (var dciSpreadResult in context.DirectCostSpreadResultsById.Values)
            {
                // Spreads whose overhead sums to null or zero are skipped, since there is nothing
                // to remove.
                if (dciSpreadResult.OverheadSpreadTotalValue.SumValues().IsNullOrZero())
                {
                    continue;
                }

                // Keys are copied to an array first because the dictionary is written inside the
                // loop. Each value is subtracted from SellTotal before it is zeroed; the other
                // order would subtract zero.
                dciSpreadResult.OverheadSpreadTotalValue.Keys.ToArray()
                               .ForEach(k =>
                               {
                                   //  Remove the value of the OH from the SELL total of the top level SPREAD
                                   dciSpreadResult.SellTotal -= dciSpreadResult.OverheadSpreadTotalValue[k];
                                   //  Set the Overhead value to zero (removal)
                                   dciSpreadResult.OverheadSpreadTotalValue[k] = decimal.Zero;
                               });
            }
        }
    }
}
