/*
 * Forwards a change in a take-off attribute's sort order to clients by queuing a
 * TakeOffAttributeSortOrderChangedMessage.
 */
using Calretec.ExpertEstimation.Domain.Facts.TakeOffAttributes;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.TakeOffs;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenATakeOffAttribute.ChangesSortOrder
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<TakeOffAttributeSortOrderChanged>
    {
        public QueueMessageToClients(IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        public void Handle(TakeOffAttributeSortOrderChanged fact)
        {
            // Carries the project id, the attribute id and the SortOrder value read from the fact.
            // No reordering of other attributes is computed here.
            UnitOfWork.QueueMessage(new TakeOffAttributeSortOrderChangedMessage(fact.ProjectId, fact.TakeOffAttributeId, fact.SortOrder));
        }
    }
}
