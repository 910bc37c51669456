/*
 * Defines an allocated-usage strategy. UseThisStrategy lets a caller test a strategy against an
 * allocated direct total, which may be null, and an item weighting. GetAllocatedUsage then returns
 * a ResourceUsage for one receiving item.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadAllocations.AllocatesUsageStrategies
{
    public interface ISpreadAllocationItemAllocatedUsageStrategy
    {
        bool UseThisStrategy(decimal? allocatedDirectTotal, CostScheduleItemWeighting itemWeighting);

        /// <summary>
        /// directItemAllocation pairs a direct item id with its nullable allocated amount, while
        /// allocatedDirectItemsTotal is a non-nullable decimal.
        /// </summary>
        ResourceUsage GetAllocatedUsage(
            ISpreadCalculatorContext context,
            IScheduleItemForSpreadCalculations itemWithAllocation,
            Dictionary<Guid, IDirectScheduleItemForSpreadCalculations> validAllocatedDcsiById,
            KeyValuePair<Guid, decimal?> directItemAllocation,
            IDirectScheduleItemForSpreadCalculations receivingItem,
            decimal allocatedDirectItemsTotal);
    }
}
