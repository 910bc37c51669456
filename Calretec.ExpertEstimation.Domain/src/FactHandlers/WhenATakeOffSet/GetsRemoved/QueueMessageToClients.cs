/*
 * Tells clients which take-off sets were removed, then queues a count-changed message with the
 * fact's HasTakeOffSets flag. Both messages are keyed by the fact's project id.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Facts.TakeOffSets;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.TakeOffs;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenATakeOffSet.GetsRemoved
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<TakeOffSetsRemoved>
    {
        public QueueMessageToClients(IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        public void Handle(TakeOffSetsRemoved fact)
        {
            UnitOfWork.QueueMessage(new TakeOffSetsRemovedMessage(fact.ProjectId)
                                    {
                                        TakeOffSetIds = fact.TakeOffSets.Select(c => c.Id)
                                                            .ToList()
                                    });

            // Queued after the removal message. The flag comes from the fact and is not
            // recomputed.
            UnitOfWork.QueueMessage(new TakeOffSetsCountChangedMessage(fact.ProjectId, fact.HasTakeOffSets));
        }
    }
}
