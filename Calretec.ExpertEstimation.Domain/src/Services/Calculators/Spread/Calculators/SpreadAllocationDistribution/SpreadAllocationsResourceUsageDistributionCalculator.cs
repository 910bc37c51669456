/*
 * Works out how much of an allocated item's resource usage one receiving item gets. The target is
 * looked up among the valid receiving items, and the SpreadAllocationToZeroValueItems setting
 * picks a distribution factor. The allocated percentage is scaled by that factor, and the source
 * usage is added into a new ResourceUsage at that scaled percentage.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadAllocationDistribution
{
    public class SpreadAllocationsResourceUsageDistributionCalculator : ISpreadAllocationsResourceUsageDistributionCalculator
    {
        private readonly ISpreadAllocationEqualDistributionFactorCalculator _spreadAllocationEqualDistributionFactorCalculator;
        private readonly ISpreadAllocationQuantityDistributionFactorCalculator _spreadAllocationQuantityDistributionFactorCalculator;

        /// <summary>
        /// Both factor calculators are injected and stored as given; the choice between them is
        /// made on each call.
        /// </summary>
        public SpreadAllocationsResourceUsageDistributionCalculator(ISpreadAllocationEqualDistributionFactorCalculator spreadAllocationEqualDistributionFactorCalculator, 
                                                                    ISpreadAllocationQuantityDistributionFactorCalculator spreadAllocationQuantityDistributionFactorCalculator)
        {
            _spreadAllocationEqualDistributionFactorCalculator = spreadAllocationEqualDistributionFactorCalculator;
            _spreadAllocationQuantityDistributionFactorCalculator = spreadAllocationQuantityDistributionFactorCalculator;
        }

        public ResourceUsage ShareResourceUsageForItemValueAllocations(SpreadAllocationToZeroValueItems spreadAllocationToZeroValueType, 
                                                                       decimal? totalPercentageOfItemAllocated,
                                                                       ResourceUsage allocatedItemResourceUsage, 
                                                                       IDictionary<Guid, IDirectScheduleItemForSpreadCalculations> validAllocatedDcsiById, 
                                                                       Guid directEntityId)
        {
            // An id that is not in the dictionary yields null here, which the check below turns
            // into an exception.
            var targetItem = validAllocatedDcsiById.GetValueOrDefault(directEntityId);

            if (targetItem is null)
            {
                throw new ExpertEstimationException("The target item's calculation result cannot be found.");
            }

            // The target is itself one of these values, so with quantity distribution its own
            // quantity is part of the total.
            var allocatedItems = validAllocatedDcsiById.Values;

            // Only DistributeByQuantity uses the quantity calculator; every other setting falls
            // through to the equal calculator, which receives just the collection.
            var distributionFactor = spreadAllocationToZeroValueType == SpreadAllocationToZeroValueItems.DistributeByQuantity
                ? _spreadAllocationQuantityDistributionFactorCalculator.CalculateDistributionFactor(targetItem, allocatedItems)
                : _spreadAllocationEqualDistributionFactorCalculator.CalculateDistributionFactor(allocatedItems);

            // The result starts empty, so it holds only this one factored contribution.
            var spreadResourceUsage = new ResourceUsage();

            // A null percentage counts as 0, which gives 0 whatever the factor; for example, 50
            // allocated with a factor of 0.2 gives 10.
            var adjustedMarginPercentage = totalPercentageOfItemAllocated.GetValueOrDefault() * distributionFactor;

            spreadResourceUsage.AddFactoredQuantities(new[]
            {
                allocatedItemResourceUsage
            }, adjustedMarginPercentage, 1m, false);


            return spreadResourceUsage;
        }
    }
}
