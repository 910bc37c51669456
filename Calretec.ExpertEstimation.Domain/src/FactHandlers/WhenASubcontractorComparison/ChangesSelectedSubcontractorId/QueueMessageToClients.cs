/*
 * Turns a change of a comparison's selected subcontractor into a client message. The inherited
 * base class handles the queuing. The same fact is also handled by ScheduleACalculation in this
 * namespace, which queues the recalculation, so this class only informs clients.
 */
using System.Diagnostics.CodeAnalysis;
using Calretec.ExpertEstimation.Domain.Facts.SubcontractorComparison;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.SubcontractorComparisons;
using JetBrains.Annotations;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenASubcontractorComparison.ChangesSelectedSubcontractorId
{
	/// <summary>
	/// Sends clients the comparison id and its newly selected subcontractor id.
	/// </summary>
	public class QueueMessageToClients : MessageQueueingEventHandler<SubcontractorComparisonSelectedSubcontractorIdChanged, SubcontractorComparisonSelectedSubcontractorIdChangedMessage>
	{
		public QueueMessageToClients([NotNull] IUnitOfWork unitOfWork)
			: base(unitOfWork)
		{
		}

		protected override SubcontractorComparisonSelectedSubcontractorIdChangedMessage CreateMessage(SubcontractorComparisonSelectedSubcontractorIdChanged fact)
		{
			// The selected subcontractor id is passed on as read from the fact, after the project
			// and comparison ids.
			return new SubcontractorComparisonSelectedSubcontractorIdChangedMessage(fact.ProjectId, fact.SubcontractorComparisonId, fact.SelectedSubcontractorId);
		}
	}
}
