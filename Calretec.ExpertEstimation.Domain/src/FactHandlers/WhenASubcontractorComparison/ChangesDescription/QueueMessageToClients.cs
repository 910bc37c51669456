/*
 * Turns a subcontractor comparison description change into a client message. The inherited base
 * class handles the queuing, so this class only maps fact fields into the message.
 */
using Calretec.ExpertEstimation.Domain.Facts.SubcontractorComparison;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.SubcontractorComparisons;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenASubcontractorComparison.ChangesDescription
{
	/// <summary>
	/// Sends clients the comparison's new description.
	/// </summary>
	public class QueueMessageToClients : MessageQueueingEventHandler<SubcontractorComparisonDescriptionChanged, SubcontractorComparisonDescriptionChangedMessage>
	{
		public QueueMessageToClients(IUnitOfWork unitOfWork)
			: base(unitOfWork)
		{
		}

		protected override SubcontractorComparisonDescriptionChangedMessage CreateMessage(SubcontractorComparisonDescriptionChanged fact)
		{
			// Arguments follow the message constructor's order: project id, comparison id, then
			// the new description.
			return new SubcontractorComparisonDescriptionChangedMessage(fact.ProjectId, fact.SubcontractorComparisonId, fact.Description);
		}
	}
}
