/*
 * When a code set's reference changes, queues a message on the unit of work so clients receive the
 * project id, the code set id and the reference now held by the code set.
 */
using Calretec.ExpertEstimation.Domain.Facts.CodeSets;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.Codes;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenACodeSet.ChangesReference
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<CodeSetReferenceChanged>
    {
        public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(CodeSetReferenceChanged fact)
        {
            var msg = new CodeSetReferenceChangedMessage(fact.ProjectId)
            {
                CodeSetId = fact.CodeSet.Id,
                Reference = fact.CodeSet.Reference
            };

            UnitOfWork.QueueMessage(msg);
        }
    }
}
