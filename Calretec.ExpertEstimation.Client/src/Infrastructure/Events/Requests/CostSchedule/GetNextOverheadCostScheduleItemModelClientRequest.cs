using System;

namespace Calretec.ExpertEstimation.Client.Infrastructure.Events.Requests.CostSchedule
{
    /// <summary>
    /// Asks for the item of the overhead cost schedule after the given item.
    /// </summary>
    public class GetNextOverheadCostScheduleItemModelClientRequest : CostScheduleItemModelClientRequest
    {
        public GetNextOverheadCostScheduleItemModelClientRequest(Guid scheduleItemId) : base(scheduleItemId)
        {
        }
    }
}
