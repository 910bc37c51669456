/*
 * Extends an overhead cost schedule item with the resource name, summation flag and estimated rate
 * and total from its relay DTO.
 */
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using Calretec.ExpertEstimation.Dtos.CostSchedules.Entities;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.CostSchedule
{
    public class DataRelayOverheadCostScheduleItemDataModel : OverheadCostScheduleItemDataModel
    {
        public DataRelayOverheadCostScheduleItemDataModel(DataRelayOverheadCostScheduleItemDto entityDto) : base(entityDto)
        {
            // Assigned after the base constructor, so these values take precedence over anything
            // the base set for ResourceName and IsSummationFormula.
            ResourceName = entityDto.ResourceName;

            EstimatedRate = entityDto.EstimatedRate;
            EstimatedTotal = entityDto.EstimatedTotal;
            IsSummationFormula = entityDto.IsSummationFormula;
        }

        public decimal? EstimatedRate { get; }

        public decimal? EstimatedTotal { get; }
    }
}
