/*
 * When comparisons are removed, queues two messages in order. The first lists the removed
 * comparison ids; the second states whether the project still has any comparisons.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Facts.SubcontractorComparison;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.SubcontractorComparisons;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenASubcontractorComparison.GetsRemoved
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<SubcontractorComparisonsRemoved>
    {
        public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(SubcontractorComparisonsRemoved fact)
        {
            // ToArray turns the ids into a fixed array, so the message holds the ids themselves
            // rather than a deferred query over the fact.
            UnitOfWork.QueueMessage(new SubcontractorComparisonsRemovedMessage(fact.ProjectId, fact.SubcontractorComparisons.Select(c => c.Id).ToArray()));
            // The remaining-comparisons flag comes from the fact, so no repository is read.
            UnitOfWork.QueueMessage(new SubcontractorComparisonsCountChangedMessage(fact.ProjectId, fact.HasSubcontractorComparisons));
        }
    }
}
