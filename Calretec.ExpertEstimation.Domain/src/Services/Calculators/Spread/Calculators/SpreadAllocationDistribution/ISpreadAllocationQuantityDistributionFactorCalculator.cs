/*
 * Defines a calculator that returns one decimal factor for a single target item, measured against
 * the whole set of receiving items.
 */
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadAllocationDistribution
{
    public interface ISpreadAllocationQuantityDistributionFactorCalculator
    {
        decimal CalculateDistributionFactor(
            IDirectScheduleItemForSpreadCalculations targetItem,
            IEnumerable<IDirectScheduleItemForSpreadCalculations> itemsToReceiveAllocationValue);
    }
}
