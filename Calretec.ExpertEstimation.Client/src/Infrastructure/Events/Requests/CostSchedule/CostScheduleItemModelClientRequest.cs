using System;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.CostSchedule;

namespace Calretec.ExpertEstimation.Client.Infrastructure.Events.Requests.CostSchedule
{
    /// <summary>
    /// Asks the cost schedule for the item next to the given one (in the schedule's line order).
    /// ScheduleItemModel stays null when there is no such item or nobody answers.
    /// </summary>
    public abstract class CostScheduleItemModelClientRequest : ClientRequestBase
    {
        protected CostScheduleItemModelClientRequest(Guid scheduleItemId)
        {
            ScheduleItemId = scheduleItemId;
            MustBeHandled = false;
        }

        public Guid ScheduleItemId { get; }

        public ICostScheduleItemDataModel ScheduleItemModel { get; set; }
    }
}
