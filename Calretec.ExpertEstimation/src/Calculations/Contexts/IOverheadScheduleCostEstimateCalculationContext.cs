/*
 * Cost estimate context for overhead schedule items that can also read direct cost schedule data:
 * resource quantities by Guid, unit quantities by string, totals by ResourceType and one direct
 * cost total, all as getters.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Calculations.Contexts
{
    public interface IOverheadScheduleCostEstimateCalculationContext :
        ICostEstimateCalculationContext,
        IHasDirectCostScheduleData
    {
        IDictionary<System.Guid, decimal> DirectCostResourceQuantities { get; }
        IDictionary<string, decimal> DirectCostUnitQuantities { get; }
        IReadOnlyDictionary<ResourceType, decimal> DirectCostTotalsByResourceType { get; }
        decimal DirectCostTotal { get; }
    }
}
