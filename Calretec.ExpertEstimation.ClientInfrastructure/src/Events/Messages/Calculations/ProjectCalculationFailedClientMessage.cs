/*
 * Reports a failed calculation for the given ScheduledCalculationType. The private setter keeps
 * the type fixed once the message is constructed.
 */
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Calculations
{
    public class ProjectCalculationFailedClientMessage : ClientMessageBase
    {
        public ProjectCalculationFailedClientMessage(ScheduledCalculationType calculationType)
        {
            CalculationType = calculationType;
        }

        public ScheduledCalculationType CalculationType { get; private set; }
    }
}
