/*
 * Message with no payload; subscribers receive only the fact that navigability changed, with no
 * ids or values.
 */
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.ItemNotes;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostSchedule
{
    public class CostScheduleNavigabilityChangedClientMessage : ClientMessageBase
    {
        public CostScheduleNavigabilityChangedClientMessage()
        {
        }
    }
}
