/*
 * Forwards a penalty rate classification's new description to clients by queueing one message per
 * fact with the project id, classification id and description taken straight from the fact.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Facts.ResourceCalculationTemplates.PenaltyRateClassifications;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.ResourceCalculationTemplates;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAPenaltyRateClassification.ChangesDescription
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<PenaltyRateClassificationDescriptionChanged>
    {
        /// <summary>
        /// Queue a message to tell the clients about the new penaltyRateClassification description change.
        /// </summary>
        public QueueMessageToClients(IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        public void Handle(PenaltyRateClassificationDescriptionChanged fact)
        {
            // Nothing is merged or looked up here, so two description changes give two queued
            // messages.
            UnitOfWork.QueueMessage(new PenaltyRateClassificationDescriptionChangedMessage(fact.ProjectId, fact.PenaltyRateClassificationId, fact.Description));
        }
    }
}
