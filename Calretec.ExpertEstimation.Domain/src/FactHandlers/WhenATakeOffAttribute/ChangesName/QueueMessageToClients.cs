/*
 * Forwards a take-off attribute rename to clients by queuing a TakeOffAttributeNameChangedMessage
 * with the project id, attribute id and new name.
 */
using Calretec.ExpertEstimation.Domain.Facts.TakeOffAttributes;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.TakeOffs;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenATakeOffAttribute.ChangesName
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<TakeOffAttributeNameChanged>
    {
        public QueueMessageToClients(IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        public void Handle(TakeOffAttributeNameChanged fact)
        {
            // UpdateTakeOffAttributeCache handles the same fact, but the two handlers share no
            // fields. Neither one's result depends on which runs first.
            UnitOfWork.QueueMessage(new TakeOffAttributeNameChangedMessage(fact.ProjectId, fact.TakeOffAttributeId, fact.Name));
        }
    }
}
