/*
 * Supplies the message for a change to a subcontractor's notes. CreateMessage copies the project,
 * comparison and subcontractor ids and the notes text straight from the fact for the base handler.
 */
using Calretec.ExpertEstimation.Domain.Facts.SubcontractorComparison;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.SubcontractorComparisons;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenASubcontractor.ChangesNotes
{
    public class QueueMessageToClients : MessageQueueingEventHandler<SubcontractorNotesChanged, SubcontractorNotesChangedMessage>
    {
        public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        protected override SubcontractorNotesChangedMessage CreateMessage(SubcontractorNotesChanged fact)
        {
            // No repository is read, so clients receive exactly the notes carried by the fact.
            return new SubcontractorNotesChangedMessage(fact.ProjectId, fact.SubcontractorComparisonId, fact.SubcontractorId, fact.Notes);
        }
    }
}
