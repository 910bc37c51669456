/*
 * Overhead cost schedule item model that adds nothing to its base except a factory delegate and a
 * result update typed to overhead item results.
 */
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using Calretec.ExpertEstimation.Dtos.CostSchedules.Entities;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.CostSchedule
{
    public class OverheadCostScheduleItemDataModel : CostScheduleItemDataModel
    {
        public delegate OverheadCostScheduleItemDataModel Factory(OverheadCostScheduleItemEntityDto entityDto);

        public OverheadCostScheduleItemDataModel(OverheadCostScheduleItemEntityDto entityDto) : base(entityDto)
        {
        }

        /// <summary>
        /// Forwards to the base class's UpdateModelWithItemResult with the same arguments.
        /// </summary>
        public void UpdateItemResult(OverheadCostScheduleItemResultDto resultDto, IDictionary<Guid, ExpertEstimation.Enums.ResourceType> resourceTypeByResourceId)
        {
            UpdateModelWithItemResult(resultDto, resourceTypeByResourceId);
        }
    }
}
