/*
 * Forwards a take-off set rename to clients. The set's id and name are taken from the set object
 * on the fact.
 */
using Calretec.ExpertEstimation.Domain.Facts.TakeOffSets;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.TakeOffs;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenATakeOffSet.ChangesName
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<TakeOffSetNameChanged>
    {
        public QueueMessageToClients(IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        public void Handle(TakeOffSetNameChanged fact)
        {
            // The constructor takes only the project id. The initializer then copies the set id
            // and its current Name, so a null TakeOffSet throws before anything is queued.
            UnitOfWork.QueueMessage(new TakeOffSetNameChangedMessage(fact.ProjectId)
                                    {
                                        TakeOffSetId = fact.TakeOffSet.Id,
                                        Name = fact.TakeOffSet.Name
                                    });
        }
    }
}
