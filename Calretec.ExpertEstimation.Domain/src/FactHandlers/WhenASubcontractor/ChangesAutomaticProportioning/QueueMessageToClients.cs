/*
 * Reacts to a change in a subcontractor's automatic proportioning by queuing one message on the
 * unit of work. The message carries the project, comparison and subcontractor ids and the current
 * flag.
 */
using Calretec.ExpertEstimation.Domain.Facts.SubcontractorComparison;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.SubcontractorComparisons;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenASubcontractor.ChangesAutomaticProportioning
{
    public sealed class QueueMessageToClients : EventHandlerBase, IHandle<SubcontractorAutomtaticProportioningChanged>
    {
        public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(SubcontractorAutomtaticProportioningChanged fact)
        {
            // The flag is read from the fact's Subcontractor object at the moment this handler
            // runs.
            UnitOfWork.QueueMessage(new SubcontractorAutomaticProportioningChangedMessage(fact.ProjectId, fact.SubcontractorComparisonId, fact.SubcontractorId, fact.Subcontractor.IsAutomaticProportioned));

        }
    }
}
