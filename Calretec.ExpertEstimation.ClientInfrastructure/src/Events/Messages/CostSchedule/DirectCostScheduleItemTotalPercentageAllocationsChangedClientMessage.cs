/*
 * Message with no data; its type alone tells subscribers that total percentage allocations changed
 * for direct cost items.
 */
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.ItemNotes;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostSchedule
{
    public class DirectCostScheduleItemTotalPercentageAllocationsChangedClientMessage : ClientMessageBase
    {
        public DirectCostScheduleItemTotalPercentageAllocationsChangedClientMessage() { }
    }
}
