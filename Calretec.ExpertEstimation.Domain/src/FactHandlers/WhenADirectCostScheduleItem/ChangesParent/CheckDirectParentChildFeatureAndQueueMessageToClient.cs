/*
 * Reacts to direct cost schedule items changing parent by building at most one client message of
 * each kind per handler instance. A single-item change runs a parent-child relationship check for
 * the project and folds its result into one update message. A bulk change records each item's new
 * parent and effective parent in one bulk message. Each message is queued on the first fact that
 * needs it, and later facts change that same object in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Checks.CostScheduleItems.Direct;
using Calretec.ExpertEstimation.Domain.Facts.DirectCostSchedule;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.WebServices.Messages;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Direct;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenADirectCostScheduleItem.ChangesParent
{
	public class CheckDirectParentChildFeatureAndQueueMessageToClient : EventHandlerBase,
		IHandle<DirectCostScheduleItemParentIdChanged>, IHandle<DirectCostScheduleBulkItemParentIdChanged>
	{
		/// <summary>
		/// Set once the matching message is queued; together with the message fields they stop
		/// later facts from queuing a second copy.
		/// </summary>
		private bool _parentChildRelationshipMessageQueued;
		private bool _bulkParentChangedMessageQueued;
		private DirectParentChildUpdateMessage _parentChildRelationshipMessage;
		private DirectCostScheduleItemBulkParentChangedMessage _bulkParentChangedMessage;

		public CheckDirectParentChildFeatureAndQueueMessageToClient(IUnitOfWork unitOfWork) : base(unitOfWork)
		{
		}

		public void Handle(DirectCostScheduleItemParentIdChanged fact)
		{
			DoParentChildInUseMessage(fact.ProjectId);
		}

		private void DoParentChildInUseMessage(Guid projectId)
		{
			var check = new ParentChildRelationshipExistsCheck(projectId);
			DomainChecks.Check(check);
			if (!_parentChildRelationshipMessageQueued)
			{
				_parentChildRelationshipMessage = new DirectParentChildUpdateMessage(projectId, check.Result);
				UnitOfWork.QueueMessage(_parentChildRelationshipMessage);
				_parentChildRelationshipMessageQueued = true;
			}
			// This is a sticky OR: after one true result, a later false check leaves the flag
			// true.
			_parentChildRelationshipMessage.ParentChildInUse = _parentChildRelationshipMessage.ParentChildInUse || check.Result;
		}

		public void Handle(DirectCostScheduleBulkItemParentIdChanged fact)
		{
			DoDirectParentChildUpdateMessage(fact.ProjectId, fact.CostScheduleItems);
		}

		private void DoDirectParentChildUpdateMessage(Guid projectId, ICostScheduleItem[] costScheduleItems)
		{
			// An empty array returns before anything is queued, so no empty bulk message is sent.
			if (!costScheduleItems.Any())
				return;

			if (!_bulkParentChangedMessageQueued)
			{
				_bulkParentChangedMessage = new DirectCostScheduleItemBulkParentChangedMessage(projectId)
				{
					ParentIdByItemId = new Dictionary<Guid, Guid>(),
					EffectiveParentIdByItemId = new Dictionary<Guid, Guid>(),
				};
				UnitOfWork.QueueMessage(_bulkParentChangedMessage);
				_bulkParentChangedMessageQueued = true;
			}
			// If the same item id arrives again, its entries are overwritten with the latest
			// values.
			costScheduleItems.ForEach(csi =>
			{
				_bulkParentChangedMessage.ParentIdByItemId[csi.Id] = csi.ParentId;
				_bulkParentChangedMessage.EffectiveParentIdByItemId[csi.Id] = csi.EffectiveParentId;
			});
		}
	}
}
