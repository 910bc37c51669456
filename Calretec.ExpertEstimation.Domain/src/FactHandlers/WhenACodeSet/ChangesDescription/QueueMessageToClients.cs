/*
 * Pushes a code set's new description to clients when it changes, by queuing a message with the
 * project id, the code set id and the description read from the code set carried by the fact.
 */
using Calretec.ExpertEstimation.Domain.Facts.CodeSets;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.Codes;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenACodeSet.ChangesDescription
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<CodeSetDescriptionChanged>
    {
        public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(CodeSetDescriptionChanged fact)
        {
            var msg = new CodeSetDescriptionChangedMessage(fact.ProjectId)
            {
                CodeSetId = fact.CodeSet.Id,
                Description = fact.CodeSet.Description
            };

            UnitOfWork.QueueMessage(msg);
        }
    }
}
