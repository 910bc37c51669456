using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.Dtos.Activities;

namespace Calretec.ExpertEstimation.Client.Models.CashFlowScenarios
{
    /// <summary>
    /// One activity of a cash flow scenario, with its child activities. OverheadCostAllocations maps
    /// overhead cost schedule item ids to the share allocated to the activity.
    /// </summary>
    public class ActivityModel : PropertyChangedBaseEx
    {
        public ActivityModel(ActivityDto dto)
        {
            Id = dto.Id;
            ActivityNumber = dto.ActivityNumber;
            Name = dto.Name;
            OverheadCostAllocations = dto.OverheadCostAllocations ?? new Dictionary<Guid, decimal>();
            Activities = (dto.Activities ?? new List<ActivityDto>()).Select(a => new ActivityModel(a)).ToList();
        }

        public Guid Id { get; }

        public int ActivityNumber { get; set; }

        public string Name { get; set; }

        public Dictionary<Guid, decimal> OverheadCostAllocations { get; }

        public IReadOnlyList<ActivityModel> Activities { get; }
    }
}
