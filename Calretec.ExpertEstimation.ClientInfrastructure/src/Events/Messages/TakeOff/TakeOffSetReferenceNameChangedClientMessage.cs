/*
 * Message naming a take-off set by Guid along with its new reference name; both values stay
 * publicly settable after construction.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.TakeOff
{
    public class TakeOffSetReferenceNameChangedClientMessage : ClientMessageBase
    {
        public TakeOffSetReferenceNameChangedClientMessage(Guid takeOffSetId, string newTakeOffReferenceName)
        {
            TakeOffSetId = takeOffSetId;
            NewTakeOffReferenceName = newTakeOffReferenceName;
        }

        public Guid TakeOffSetId { get; set; }

        public string NewTakeOffReferenceName { get; set; }
    }
}
