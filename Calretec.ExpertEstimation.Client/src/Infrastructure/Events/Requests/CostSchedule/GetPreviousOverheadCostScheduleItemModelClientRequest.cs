using System;

namespace Calretec.ExpertEstimation.Client.Infrastructure.Events.Requests.CostSchedule
{
    /// <summary>
    /// Asks for the item of the overhead cost schedule before the given item.
    /// </summary>
    public class GetPreviousOverheadCostScheduleItemModelClientRequest : CostScheduleItemModelClientRequest
    {
        public GetPreviousOverheadCostScheduleItemModelClientRequest(Guid scheduleItemId) : base(scheduleItemId)
        {
        }
    }
}
