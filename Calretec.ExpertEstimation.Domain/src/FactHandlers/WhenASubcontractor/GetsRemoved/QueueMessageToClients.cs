/*
 * Creates the client message for removed subcontractors. It first confirms that the comparison
 * still exists in the project's read model and throws a not-found exception if it does not. The
 * repository result serves only for that check; the message itself carries only ids taken from the
 * fact.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Facts.SubcontractorComparison;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Exceptions.SubcontractorComparison;
using Calretec.ExpertEstimation.WebServices.Messages.SubcontractorComparisons;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenASubcontractor.GetsRemoved
{
    public sealed class QueueMessageToClients : MessageQueueingEventHandler<SubcontractorsRemoved, SubcontractorsRemovedMessage>
    {
        private readonly ISubcontractorComparisonRepository _subcontractorComparisonRepository;

        public QueueMessageToClients(IUnitOfWork unitOfWork, ISubcontractorComparisonRepository subcontractorComparisonRepository) : base(unitOfWork)
        {
            _subcontractorComparisonRepository = subcontractorComparisonRepository;
        }

        protected override SubcontractorsRemovedMessage CreateMessage(SubcontractorsRemoved fact)
        {
            // Find the subcontractor comparison
            var subcontractorComparison = _subcontractorComparisonRepository.GetForRead(fact.ProjectId).Comparisons.FirstOrDefault(c => c.Id == fact.SubcontractorComparisonId);

            // A missing comparison stops the message: the exception leaves CreateMessage, so no
            // message is returned to the base handler.
            if (subcontractorComparison is null)
            {
                // The second argument names the operation that failed, for the exception.
                throw new SubcontractorComparisonNotFoundException(fact.SubcontractorComparisonId, "Queue Removed Message to client");
            }

            // Return the message
            return new SubcontractorsRemovedMessage(fact.ProjectId, fact.SubcontractorComparisonId, fact.RemovedSubcontractorIds);
        }

    }
}
