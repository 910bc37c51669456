/*
 * Computes an equal distribution factor, so each receiving item gets one divided by the number of
 * items; there is nothing to divide among when the collection is empty, so zero is returned
 * instead.
 */
using Calretec.ExpertEstimation.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadAllocationDistribution
{
    public class SpreadAllocationEqualDistributionFactorCalculator : ISpreadAllocationEqualDistributionFactorCalculator
    {
        public decimal CalculateDistributionFactor(ICollection<IDirectScheduleItemForSpreadCalculations> itemsToReceiveAllocationValue)
        {
            if (itemsToReceiveAllocationValue.IsNullOrEmpty())
            {
                return decimal.Zero;
            }

            var numberOfCompetitors = itemsToReceiveAllocationValue.Count();
            // For example, four items give 1 / 4 = 0.25. The guard above keeps a count of zero
            // from reaching this division, where it would throw DivideByZeroException.
            return decimal.One / numberOfCompetitors;
        }
    }
}
