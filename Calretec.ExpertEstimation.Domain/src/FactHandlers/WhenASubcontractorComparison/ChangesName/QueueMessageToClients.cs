/*
 * Turns a subcontractor comparison rename into a client message. The inherited base class handles
 * the queuing, so this class only maps fact fields into the message.
 */
using Calretec.ExpertEstimation.Domain.Facts.SubcontractorComparison;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.SubcontractorComparisons;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenASubcontractorComparison.ChangesName
{
	/// <summary>
	/// Sends clients the comparison's new name.
	/// </summary>
	public class QueueMessageToClients : MessageQueueingEventHandler<SubcontractorComparisonNameChanged, SubcontractorComparisonNameChangedMessage>
	{
		public QueueMessageToClients(IUnitOfWork unitOfWork)
			: base(unitOfWork)
		{
		}

		protected override SubcontractorComparisonNameChangedMessage CreateMessage(SubcontractorComparisonNameChanged fact)
		{
			// Arguments follow the message constructor's order: project id, comparison id, then
			// the new name.
			return new SubcontractorComparisonNameChangedMessage(fact.ProjectId, fact.SubcontractorComparisonId, fact.Name);
		}
	}
}
