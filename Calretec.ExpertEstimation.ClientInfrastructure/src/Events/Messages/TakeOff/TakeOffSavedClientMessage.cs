/*
 * Message naming a saved take-off by Guid; the protected setter lets derived types change the id.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.TakeOff
{
    public class TakeOffSavedClientMessage : ClientMessageBase
    {
        public TakeOffSavedClientMessage(Guid takeOffId) => TakeOffId = takeOffId;

        public Guid TakeOffId { get; protected set; }
    }
}
