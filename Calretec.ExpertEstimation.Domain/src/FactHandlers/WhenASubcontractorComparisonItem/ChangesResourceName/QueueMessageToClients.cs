/*
 * Supplies only the message mapping for a base class that handles
 * SubcontractorComparisonItemResourceIdChanged facts and queues
 * SubcontractorComparisonItemResourceChangedMessage. CreateMessage copies the project id, the
 * comparison id, the item id and the item's current resource id into the message.
 */
using Calretec.ExpertEstimation.Domain.Facts.SubcontractorComparison;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.SubcontractorComparisons;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenASubcontractorComparisonItem.ChangesResourceName
{
	public class QueueMessageToClients : MessageQueueingEventHandler<SubcontractorComparisonItemResourceIdChanged, SubcontractorComparisonItemResourceChangedMessage>
	{
		public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
		{
		}

		protected override SubcontractorComparisonItemResourceChangedMessage CreateMessage(SubcontractorComparisonItemResourceIdChanged fact)
		{
			return new SubcontractorComparisonItemResourceChangedMessage(
				fact.ProjectId,
				fact.SubcontractorComparisonId,
				fact.SubcontractorComparisonItem.Id,
				fact.SubcontractorComparisonItem.ResourceId);
		}
	}
}
