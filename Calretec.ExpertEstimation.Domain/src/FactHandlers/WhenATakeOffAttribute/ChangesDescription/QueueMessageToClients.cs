/*
 * Forwards a change to a take-off attribute's description to clients. It queues a
 * TakeOffAttributeDescriptionChangedMessage built from the fact's project id, attribute id and new
 * description.
 */
using Calretec.ExpertEstimation.Domain.Facts.TakeOffAttributes;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.TakeOffs;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenATakeOffAttribute.ChangesDescription
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<TakeOffAttributeDescriptionChanged>
    {
        public QueueMessageToClients(IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        public void Handle(TakeOffAttributeDescriptionChanged fact)
        {
            // Only the description is sent, keyed by attribute id within the project. Nothing else
            // about the attribute is read from the fact.
            UnitOfWork.QueueMessage(new TakeOffAttributeDescriptionChangedMessage(fact.ProjectId, fact.TakeOffAttributeId, fact.Description));
        }
    }
}
