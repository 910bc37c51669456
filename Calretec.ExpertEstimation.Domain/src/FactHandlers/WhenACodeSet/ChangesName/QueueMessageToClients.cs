/*
 * Pushes a code set's new name to clients when it changes, queuing a message on the unit of work
 * with the project id, the code set id and the name read from the code set.
 */
using Calretec.ExpertEstimation.Domain.Facts.CodeSets;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.Codes;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenACodeSet.ChangesName
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<CodeSetNameChanged>
    {
        public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(CodeSetNameChanged fact)
        {
            var msg = new CodeSetNameChangedMessage(fact.ProjectId)
            {
                CodeSetId = fact.CodeSet.Id,
                Name = fact.CodeSet.Name
            };

            UnitOfWork.QueueMessage(msg);
        }
    }
}
