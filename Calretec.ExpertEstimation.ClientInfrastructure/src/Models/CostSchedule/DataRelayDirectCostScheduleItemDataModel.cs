/*
 * Extends a direct cost schedule item with the resource name, summation flag and estimated rate
 * and total that a relay item DTO carries.
 */
using Calretec.ExpertEstimation.Dtos.CostSchedules;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.CostSchedule
{
    public class DataRelayDirectCostScheduleItemDataModel : DirectCostScheduleItemDataModel
    {
        public DataRelayDirectCostScheduleItemDataModel(DataRelayDirectCostScheduleItemDto itemDto) : base(itemDto)
        {
            // Set after the base constructor has run, so these values replace anything the base
            // assigned to ResourceName and IsSummationFormula.
            ResourceName = itemDto.ResourceName;

            EstimatedRate = itemDto.EstimatedRate;
            EstimatedTotal = itemDto.EstimatedTotal;
            IsSummationFormula = itemDto.IsSummationFormula;
        }

        public decimal? EstimatedRate { get; }

        public decimal? EstimatedTotal { get; }
    }
}
