/*
 * Pushes a code set's new inherit-allocations mode to clients: on the change fact it queues a
 * message on the unit of work holding the project id, the code set id and the mode now set on the
 * code set.
 */
using Calretec.ExpertEstimation.Domain.Facts.CodeSets;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.Codes;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenACodeSet.ChangesInheritAllocationsMode
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<CodeSetInheritAllocationsModeChanged>
    {
        public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(CodeSetInheritAllocationsModeChanged fact)
        {
            var msg = new CodeSetInheritAllocationsModeChangedMessage(fact.ProjectId)
            {
                CodeSetId = fact.CodeSet.Id,
                InheritAllocationsMode = fact.CodeSet.InheritAllocationsMode
            };

            UnitOfWork.QueueMessage(msg);
        }
    }
}
