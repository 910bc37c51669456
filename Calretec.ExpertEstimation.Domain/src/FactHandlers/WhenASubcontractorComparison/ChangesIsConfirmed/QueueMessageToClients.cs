/*
 * Turns a change to a subcontractor comparison's confirmed flag into a client message. The
 * inherited base class handles the queuing, so this class only maps fact fields into the message.
 */
using Calretec.ExpertEstimation.Domain.Facts.SubcontractorComparison;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.SubcontractorComparisons;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenASubcontractorComparison.ChangesIsConfirmed
{
	/// <summary>
	/// Sends clients the comparison's new confirmed state.
	/// </summary>
	public class QueueMessageToClients : MessageQueueingEventHandler<SubcontractorComparisonIsConfirmedChanged, SubcontractorComparisonIsConfirmedChangedMessage>
	{
		public QueueMessageToClients(IUnitOfWork unitOfWork)
			: base(unitOfWork)
		{
		}

		protected override SubcontractorComparisonIsConfirmedChangedMessage CreateMessage(SubcontractorComparisonIsConfirmedChanged fact)
		{
			// Arguments follow the message constructor's order: project id, comparison id, then
			// the new confirmed value.
			return new SubcontractorComparisonIsConfirmedChangedMessage(fact.ProjectId, fact.SubcontractorComparisonId, fact.IsConfirmed);
		}
	}
}
