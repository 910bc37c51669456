/*
 * Message with no payload; its type alone announces that weightings changed, and its constructor
 * takes no arguments and sets nothing.
 */
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.ItemNotes;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostSchedule
{
    public class CostScheduleItemWeightingsUpdatedClientMessage : ClientMessageBase
    {
        public CostScheduleItemWeightingsUpdatedClientMessage()
        {
        }
    }
}
