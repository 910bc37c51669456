/*
 * Builds the client message that describes a change to a comparison's items, and hands it to the
 * MessageQueueingEventHandler base. The message carries the project id, the comparison id and the
 * new items converted to DTOs.
 */
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Facts.SubcontractorComparison;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.SubcontractorComparisons;
using Calretec.ExpertEstimation.WebServices.SubcontractorComparison;
using JetBrains.Annotations;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenASubcontractorComparison.ChangesItems
{
	public sealed class QueueMessageToClients : MessageQueueingEventHandler<SubcontractorComparisonItemsChanged, SubcontractorComparisonItemsChangedMessage>
	{
		public QueueMessageToClients([NotNull] IUnitOfWork unitOfWork)
			: base(unitOfWork)
		{
		}

		protected override SubcontractorComparisonItemsChangedMessage CreateMessage(SubcontractorComparisonItemsChanged fact)
		{
			// Only NewItems are sent, and OriginalItems is not included. ToArray materialises the
			// DTOs now, so the message does not hold a lazy query over the fact.
			var sourceLines = fact.NewItems.Select(SubcontractorComparisonItemDto.Create).ToArray();
			return new SubcontractorComparisonItemsChangedMessage(fact.ProjectId, fact.SubcontractorComparisonId, sourceLines);
		}
	}
}
