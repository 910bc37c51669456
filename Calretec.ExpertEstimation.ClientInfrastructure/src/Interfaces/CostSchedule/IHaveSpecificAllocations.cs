/*
 * Carries an item's weighting, a nullable total allocated percentage, and a map from Guid keys to
 * nullable decimal allocations for direct cost schedules.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.CostSchedule
{
    public interface IHaveSpecificAllocations
    {
        CostScheduleItemWeighting ItemWeighting { get; set; }
        decimal? TotalPercentageAllocated { get; set; }
        IDictionary<Guid, decimal?> DirectCostScheduleAllocations { get; set; }
    }
}
