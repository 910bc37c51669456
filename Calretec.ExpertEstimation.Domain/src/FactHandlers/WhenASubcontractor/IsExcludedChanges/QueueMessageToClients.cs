/*
 * Reacts to a SubcontractorIsExcludedChanged fact by queuing one
 * SubcontractorIsExcludedChangedMessage on the unit of work. The message copies the fact's
 * project, comparison and subcontractor ids and its new IsExcluded value.
 */
using Calretec.ExpertEstimation.Domain.Facts.SubcontractorComparison;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.SubcontractorComparisons;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenASubcontractor.IsExcludedChanges
{
    public sealed class QueueMessageToClients : EventHandlerBase, IHandle<SubcontractorIsExcludedChanged>
    {
        public QueueMessageToClients(IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        public void Handle(SubcontractorIsExcludedChanged fact)
        {
            // The order is project, comparison, subcontractor, flag. The managed-defines message
            // below orders the two middle ids the other way, so check each constructor when
            // editing.
            UnitOfWork.QueueMessage(new SubcontractorIsExcludedChangedMessage(fact.ProjectId, fact.SubcontractorComparisonId, fact.SubcontractorId, fact.IsExcluded));
        }
    }
}
