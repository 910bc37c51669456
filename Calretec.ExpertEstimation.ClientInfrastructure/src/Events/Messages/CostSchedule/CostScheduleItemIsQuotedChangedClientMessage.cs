/*
 * Message with no payload; its type alone signals that an is-quoted value changed.
 */
using Caliburn.Micro;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostSchedule
{
    public class CostScheduleItemIsQuotedChangedClientMessage : ClientMessageBase
    {
        public CostScheduleItemIsQuotedChangedClientMessage() { }
    }
}
