using System;

namespace Calretec.ExpertEstimation.Client.Infrastructure.Events.Requests.CostSchedule
{
    /// <summary>
    /// Asks for the item of the direct cost schedule after the given item.
    /// </summary>
    public class GetNextDirectCostScheduleItemModelClientRequest : CostScheduleItemModelClientRequest
    {
        public GetNextDirectCostScheduleItemModelClientRequest(Guid scheduleItemId) : base(scheduleItemId)
        {
        }
    }
}
