/*
 * Forwards a change to a take-off set's reference name to clients. The set's id and ReferenceName
 * are taken from the set object on the fact.
 */
using Calretec.ExpertEstimation.Domain.Facts.TakeOffSets;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.TakeOffs;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenATakeOffSet.ChangesReferenceName
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<TakeOffSetReferenceNameChanged>
    {
        public QueueMessageToClients(IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        public void Handle(TakeOffSetReferenceNameChanged fact)
        {
            // This follows the same initializer pattern as the name and description handlers:
            // project id by constructor, set id and ReferenceName assigned from fact.TakeOffSet
            // when the message is built.
            UnitOfWork.QueueMessage(new TakeOffSetReferenceNameChangedMessage(fact.ProjectId)
                                    {
                                        TakeOffSetId = fact.TakeOffSet.Id,
                                        ReferenceName = fact.TakeOffSet.ReferenceName
                                    });
        }
    }
}
