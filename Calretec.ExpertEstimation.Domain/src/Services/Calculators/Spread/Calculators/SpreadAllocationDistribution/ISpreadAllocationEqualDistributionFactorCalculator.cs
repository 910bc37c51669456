/*
 * Defines a calculator that turns a collection of receiving direct items into a single decimal
 * distribution factor.
 */
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadAllocationDistribution
{
    public interface ISpreadAllocationEqualDistributionFactorCalculator
    {
        decimal CalculateDistributionFactor(ICollection<IDirectScheduleItemForSpreadCalculations> itemsToReceiveAllocationValue);
    }
}
