/*
 * Message naming a take-off set by Guid along with its new name; both values stay publicly
 * settable after construction.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.TakeOff
{
    public class TakeOffSetNameChangedClientMessage : ClientMessageBase
    {
        public TakeOffSetNameChangedClientMessage(Guid takeOffSetId, string newTakeOffSetName)
        {
            TakeOffSetId = takeOffSetId;
            NewTakeOffSetName = newTakeOffSetName;
        }

        public Guid TakeOffSetId { get; set; }
        public string NewTakeOffSetName { get; set; }
    }
}
