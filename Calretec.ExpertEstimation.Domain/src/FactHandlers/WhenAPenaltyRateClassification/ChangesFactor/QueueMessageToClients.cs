/*
 * Forwards a penalty rate classification's new factor to clients, queueing one message per fact
 * that carries the project id, classification id and factor exactly as the fact holds them.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Facts.ResourceCalculationTemplates.PenaltyRateClassifications;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.ResourceCalculationTemplates;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAPenaltyRateClassification.ChangesFactor
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<PenaltyRateClassificationFactorChanged>
    {
        /// <summary>
        /// Queue a message to tell the clients about the new penaltyRateClassification factor change.
        /// </summary>
        public QueueMessageToClients(IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        public void Handle(PenaltyRateClassificationFactorChanged fact)
        {
            // Unlike the collecting handlers, nothing is merged across facts; each factor change
            // queues its own message.
            UnitOfWork.QueueMessage(new PenaltyRateClassificationFactorChangedMessage(fact.ProjectId, fact.PenaltyRateClassificationId, fact.Factor));
        }
    }
}
