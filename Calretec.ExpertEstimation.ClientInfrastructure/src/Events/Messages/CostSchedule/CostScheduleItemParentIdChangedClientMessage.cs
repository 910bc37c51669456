/*
 * Message with no payload; subscribers learn only that a parent id changed, not which item changed
 * or what it changed to.
 */
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.ItemNotes;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostSchedule
{
    public class CostScheduleItemParentIdChangedClientMessage : ClientMessageBase
    {
        public CostScheduleItemParentIdChangedClientMessage() { }
    }
}
