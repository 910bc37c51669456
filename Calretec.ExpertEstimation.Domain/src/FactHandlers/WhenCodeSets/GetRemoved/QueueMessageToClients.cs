/*
 * Tells clients which code sets were removed by queuing a message with the project id and the
 * removed code sets' ids.
 */
namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenCodeSets.GetRemoved
{
    using Facts.CodeSets;
    using Interfaces;
    using System.Linq;
    using WebServices.Messages.Codes;

    public class QueueMessageToClients : EventHandlerBase, IHandle<CodeSetsRemoved>
    {
        public QueueMessageToClients(IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        public void Handle(CodeSetsRemoved fact)
        {
            // Only ids are sent, not the code set contents, and their order follows the fact's
            // code set list.
            UnitOfWork.QueueMessage(new CodeSetsRemovedMessage(fact.ProjectId)
            {
                CodeSetIds = fact.CodeSets
                    .Select(c => c.Id)
                    .ToList()
            });
        }
    }
}
