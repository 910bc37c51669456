/*
 * Gives one item's share of a group by quantity: the target's quantity divided by the sum of all
 * receiving items' quantities, taken as an absolute value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Exceptions;


namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadAllocationDistribution
{
    public class SpreadAllocationQuantityDistributionFactorCalculator : ISpreadAllocationQuantityDistributionFactorCalculator
    {
        public decimal CalculateDistributionFactor(IDirectScheduleItemForSpreadCalculations targetItem,
                                                   IEnumerable<IDirectScheduleItemForSpreadCalculations> itemsToReceiveAllocationValue)
        {
            if (targetItem is null)
            {
                throw new ExpertEstimationException("The target item cannot be null.");
            }

            if (itemsToReceiveAllocationValue.IsNullOrEmpty())
            {
                throw new ExpertEstimationException("The collection of allocated items cannot be null or empty.");
            }

            var totalQuantities = itemsToReceiveAllocationValue.Sum(i => i.Quantity);

            // A zero sum, including quantities that cancel out such as 5 and -5, returns 0 instead
            // of dividing by zero.
            if (totalQuantities == 0m)
            {
                return 0m;
            }

            // Example: a target of 2 among quantities 2, 3 and 5 gives 2 / 10 = 0.2; Math.Abs
            // makes a target of -2 give 0.2 as well.
            return Math.Abs(targetItem.Quantity / totalQuantities);
        }
    }
}
