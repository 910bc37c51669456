/*
 * Reports a calculation error for the given ScheduledCalculationType. The private setter keeps the
 * type fixed once the message is constructed.
 */
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Calculations
{
    public class ProjectCalculationErrorClientMessage : ClientMessageBase
    {
        public ScheduledCalculationType CalculationType { get; private set; }

        public ProjectCalculationErrorClientMessage(ScheduledCalculationType calculationType)
        {
            this.CalculationType = calculationType;
        }
    }
}
