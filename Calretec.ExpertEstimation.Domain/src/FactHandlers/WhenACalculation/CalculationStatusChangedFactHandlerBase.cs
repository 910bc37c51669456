/*
 * Gives calculation status handlers one shared helper that sends a CalculationStatusChangedMessage
 * through the unit of work.
 */
using System;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.WebServices.Messages;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenACalculation
{
    public abstract class CalculationStatusChangedFactHandlerBase : EventHandlerBase
    {
        protected CalculationStatusChangedFactHandlerBase(IUnitOfWork unitOfWork) : base(unitOfWork) { }

        /// <summary>
        /// Builds the message from the arguments unchanged and sends it through
        /// UnitOfWork.SendMessage.
        /// </summary>
        protected void SendMessage(Guid projectId, ScheduledCalculationType calculationType, CalculationStatus calculationStatus, long sequenceNumber)
        {
            var message = new CalculationStatusChangedMessage(projectId, calculationType, calculationStatus, sequenceNumber);
            UnitOfWork.SendMessage(message);
        }
    }
}
