/*
 * Copies a calculated ResourceUsage into a ResourceUsageDto, taking unit totals from
 * GetUnitUsageTotals and the resource quantities as they stand.
 */
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;

namespace Calretec.ExpertEstimation.Dtos.CostSchedules
{
    public class ResourceUsageConversionPattern
    {
        private static ResourceUsageDto Map(ResourceUsage source)
        {
            return new ResourceUsageDto
            {
                UnitQuantities = source.GetUnitUsageTotals(),
                ResourceQuantities = source.ResourceQuantities
            };
        }
    }
}
