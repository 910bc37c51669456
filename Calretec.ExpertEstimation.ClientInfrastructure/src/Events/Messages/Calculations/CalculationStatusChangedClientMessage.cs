/*
 * The constructor sets three get-only values once: which scheduled calculation changed, its new
 * status, and a sequence number.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Events;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Calculations
{
    /// <summary>
    /// A scheduled calculation of the current project changed status.
    /// </summary>
    public class CalculationStatusChangedClientMessage : ClientMessageBase
    {
        public CalculationStatusChangedClientMessage(ScheduledCalculationType calculationType, CalculationStatus calculationStatus, long sequenceNumber)
        {
            CalculationType = calculationType;
            CalculationStatus = calculationStatus;
            SequenceNumber = sequenceNumber;
        }

        public ScheduledCalculationType CalculationType { get; }

        public CalculationStatus CalculationStatus { get; }

        /// <summary>
        /// Stored exactly as passed; nothing here assigns or checks it, so any ordering of these
        /// messages rests on the sender.
        /// </summary>
        public long SequenceNumber { get; }
    }
}
