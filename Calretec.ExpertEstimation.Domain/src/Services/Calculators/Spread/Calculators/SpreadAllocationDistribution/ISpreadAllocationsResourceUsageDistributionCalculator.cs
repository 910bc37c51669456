/*
 * Defines a calculator that returns a ResourceUsage share for one direct entity. Its inputs are
 * the allocated item's usage, the total percentage allocated (which may be null), a mode for
 * zero-value items, and the valid receiving items keyed by id.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadAllocationDistribution
{
    public interface ISpreadAllocationsResourceUsageDistributionCalculator
    {
        ResourceUsage ShareResourceUsageForItemValueAllocations(
            SpreadAllocationToZeroValueItems spreadAllocationToZeroValueType,
            decimal? totalPercentageOfItemAllocated,
            ResourceUsage allocatedItemResourceUsage,
            IDictionary<Guid, IDirectScheduleItemForSpreadCalculations> validAllocatedDcsiById,
            Guid directEntityId);
    }
}
