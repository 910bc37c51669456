/*
 * Supplies the message for a subcontractor rename. The base handler calls CreateMessage, which
 * copies the project, comparison and subcontractor ids and the new name straight from the fact.
 */
using Calretec.ExpertEstimation.Domain.Facts.SubcontractorComparison;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.SubcontractorComparisons;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenASubcontractor.ChangesName
{
    public class QueueMessageToClients : MessageQueueingEventHandler<SubcontractorNameChanged, SubcontractorNameChangedMessage>
    {
        public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        protected override SubcontractorNameChangedMessage CreateMessage(SubcontractorNameChanged fact)
        {
            // No repository is read, so clients receive exactly the name carried by the fact.
            return new SubcontractorNameChangedMessage(fact.ProjectId, fact.SubcontractorComparisonId, fact.SubcontractorId, fact.Name);
        }
    }
}
