/*
 * Forwards a change in a subcontractor's factor to clients by queuing one message on the unit of
 * work. The message holds the project, comparison and subcontractor ids and the factor.
 */
using Calretec.ExpertEstimation.Domain.Facts.SubcontractorComparison;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.SubcontractorComparisons;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenASubcontractor.ChangesFactor
{
    public sealed class QueueMessageToClients : EventHandlerBase, IHandle<SubcontractorFactorChanged>
    {
        public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(SubcontractorFactorChanged fact)
        {
            // The factor comes from the fact's Subcontractor object as it stands when the handler
            // runs.
            UnitOfWork.QueueMessage(new SubcontractorFactorChangedMessage(fact.ProjectId, fact.SubcontractorComparisonId, fact.SubcontractorId, fact.Subcontractor.Factor));
        }
    }
}
