/*
 * Message naming by Guid the take-off that was updated; the id is get-only after construction.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.TakeOff
{
    using System;

    public class TakeOffSetChangedClientMessage : ClientMessageBase
    {
        public TakeOffSetChangedClientMessage(Guid updatedTakeOffId)
        {
            UpdatedTakeOffId = updatedTakeOffId;
        }

        public Guid UpdatedTakeOffId { get; }
    }
}
