using System;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.Totals
{
    /// <summary>
    /// Calculates the CV Percentage for all direct cost schedule item spread results (Non summation items)
    /// </summary>
    public class CvPercentageCalculator : ICvPercentageCalculator
    {
        public void Calculate(ISpreadCalculatorContext context)
        {
            if (context == null)
                throw new ArgumentNullException(nameof(context));

            // Summation items are left out so their sell totals are not counted twice in the
            // denominator.
            var items = context.ProjectSpreadResult
                .DirectCostScheduleItemSpreadResultsById.Values
                .Where(i => !i.IsSummation).ToArray();
            var total = items.Sum(x => x.SellTotal);

            foreach (var item in items)
            {
                // Each share is a fraction, not a percentage. Example: 250 out of 1000 gives 0.25.
                // A zero total gives every item 0 instead of dividing by zero.
                item.CvPercentage = total == 0 ? 0 : item.SellTotal / total;
            }
        }
    }
}
