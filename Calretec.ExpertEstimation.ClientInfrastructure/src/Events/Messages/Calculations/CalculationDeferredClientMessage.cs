using Calretec.ExpertEstimation.ClientInfrastructure.Events;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Calculations
{
    /// <summary>
    /// A scheduled calculation of the current project was put off.
    /// </summary>
    public class CalculationDeferredClientMessage : ClientMessageBase
    {
        public CalculationDeferredClientMessage(ScheduledCalculationType calculationType)
        {
            CalculationType = calculationType;
        }

        public ScheduledCalculationType CalculationType { get; }
    }
}
