using System;

namespace Calretec.ExpertEstimation.Client.Infrastructure.Events.Requests.CostSchedule
{
    /// <summary>
    /// Asks for the item of the direct cost schedule before the given item.
    /// </summary>
    public class GetPreviousDirectCostScheduleItemModelClientRequest : CostScheduleItemModelClientRequest
    {
        public GetPreviousDirectCostScheduleItemModelClientRequest(Guid scheduleItemId) : base(scheduleItemId)
        {
        }
    }
}
