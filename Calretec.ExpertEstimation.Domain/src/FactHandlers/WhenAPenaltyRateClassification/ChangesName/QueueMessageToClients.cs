/*
 * Forwards a penalty rate classification's new name to clients by queueing, for each fact, a
 * message with the project id, classification id and name read from the fact.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Facts.ResourceCalculationTemplates.PenaltyRateClassifications;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.ResourceCalculationTemplates;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAPenaltyRateClassification.ChangesName
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<PenaltyRateClassificationNameChanged>
    {
        /// <summary>
        /// Queue a message to tell the clients about the new penaltyRateClassification name change.
        /// </summary>
        public QueueMessageToClients(IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        public void Handle(PenaltyRateClassificationNameChanged fact)
        {
            // Each call queues a separate message, and no state is kept between facts.
            UnitOfWork.QueueMessage(new PenaltyRateClassificationNameChangedMessage(fact.ProjectId, fact.PenaltyRateClassificationId, fact.Name));
        }
    }
}
