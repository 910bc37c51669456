/*
 * Turns a change in a subcontractor item's independent cost estimate percent into a client
 * message. The derived class only builds the message in CreateMessage. Handling the fact is left
 * to the generic MessageQueueingEventHandler base.
 */
using Calretec.ExpertEstimation.Domain.Facts.SubcontractorComparison;
using Calretec.ExpertEstimation.WebServices.Messages.SubcontractorComparisons;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenASubcontractorItem.ChangesIndependentCostEstimatePercent
{
    public class QueueMessageToClients :
        MessageQueueingEventHandler
        <SubcontractorItemIndependentCostEstimatePercentChanged,
            SubcontractorItemIndependentCostEstimatePercentChangedMessage>
    {
        public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        /// <summary>
        /// Copies the project, comparison, subcontractor and item ids from the fact, along with the
        /// item's current IndependentCostEstimatePercent.
        /// </summary>
        protected override SubcontractorItemIndependentCostEstimatePercentChangedMessage
            CreateMessage(SubcontractorItemIndependentCostEstimatePercentChanged fact)
        {
            return
                new SubcontractorItemIndependentCostEstimatePercentChangedMessage(
                    fact.ProjectId,
                    fact.SubcontractorComparisonId,
                    fact.SubcontractorId,
                    fact.SubcontractorItem.Id,
                    fact.SubcontractorItem.IndependentCostEstimatePercent);
        }
    }
}
