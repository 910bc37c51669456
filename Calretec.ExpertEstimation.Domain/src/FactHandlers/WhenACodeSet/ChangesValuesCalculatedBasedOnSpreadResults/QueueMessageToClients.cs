/*
 * When a code set's flag for calculating values from spread results changes, queues a message for
 * clients. The message holds the project id, the code set id and the flag's current value, read
 * from the code set carried by the fact.
 */
using Calretec.ExpertEstimation.Domain.Facts.CodeSets;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.Codes;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenACodeSet.ChangesValuesCalculatedBasedOnSpreadResults
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<CodeSetSetValuesCalculatedBasedOnSpreadResultsChanged>
    {
        public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(CodeSetSetValuesCalculatedBasedOnSpreadResultsChanged fact)
        {
            var msg = new CodeSetValuesCalculatedBasedOnSpreadResultsChangedMessage(fact.ProjectId)
            {
                CodeSetId = fact.CodeSet.Id,
                ValuesCalculatedBasedOnSpreadResults = fact.CodeSet.ValuesCalculatedBasedOnSpreadResults
            };
            UnitOfWork.QueueMessage(msg);
        }
    }
}
