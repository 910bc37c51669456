/*
 * Message naming by Guid the take-off whose calculation completed; the id stays publicly settable.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.TakeOff
{
    public class TakeOffCalculationCompletedClientMessage : ClientMessageBase
    {
        public TakeOffCalculationCompletedClientMessage(Guid takeOffId) => TakeOffId = takeOffId;

        public Guid TakeOffId { get; set; }
    }
}
