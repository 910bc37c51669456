/*
 * Gathers the cash-flow scenario ids of completed activity bulk updates into one client message
 * per handler instance.
 */
using Calretec.ExpertEstimation.Domain.Facts.Activities;
using Calretec.ExpertEstimation.Domain.FactHandlers.Base;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.Activities;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenActivities.AreBulkUpdated
{
	public class QueueMessageToClients : EventHandlerBase, IHandle<ActivityBulkUpdateCompleted>
	{
		private bool _messageQueued;
		private HashSet<Guid> cashFlowScenarioIds;
		
		public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
		{
		}

		public void Handle(ActivityBulkUpdateCompleted fact)
		{
			if (_messageQueued == false)
			{
				// The set exists only from the first fact on, created here just before the message
				// takes it, so the Add below never sees null; a scenario reported twice is stored
				// once.
				cashFlowScenarioIds = new HashSet<Guid>();
				UnitOfWork.QueueMessage(new ActivityBulkUpdateCompletedMessage(fact.ProjectId, cashFlowScenarioIds));
				_messageQueued = true;
			}

			cashFlowScenarioIds.Add(fact.CashFlowScenarioId);
		}
	}
}
