/*
 * Forwards a take-off set description change to clients. The id and description are read from the
 * set object carried on the fact.
 */
using Calretec.ExpertEstimation.Domain.Facts.TakeOffSets;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.TakeOffs;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenATakeOffSet.ChangesDescription
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<TakeOffSetDescriptionChanged>
    {
        public QueueMessageToClients(IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        public void Handle(TakeOffSetDescriptionChanged fact)
        {
            // Only the project id goes through the constructor. TakeOffSetId and Description are
            // set by the object initializer from fact.TakeOffSet, so they hold that object's
            // values at the moment Handle runs.
            UnitOfWork.QueueMessage(new TakeOffSetDescriptionChangedMessage(fact.ProjectId)
                                    {
                                        TakeOffSetId = fact.TakeOffSet.Id,
                                        Description = fact.TakeOffSet.Description
                                    });
        }
    }
}
