/*
 * Tells clients about overhead parent changes, merging every fact this instance handles into at
 * most one message of each kind. A single parent change runs a domain check that asks whether any
 * parent-child relationship exists in the project, and reports the result as an in-use flag. A
 * bulk parent change records each item's new parent and effective parent. Each message is queued
 * on the first relevant fact. Later facts change that same message object instead of queuing
 * another one.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Checks.CostScheduleItems.Overhead;
using Calretec.ExpertEstimation.Domain.Facts.OverheadCostSchedule;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.WebServices.Messages;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Overhead;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAOverheadCostScheduleItem.ChangesParent
{
    public class CheckOverheadParentChildFeatureAndQueueMessageToClient : EventHandlerBase,
        IHandle<OverheadCostScheduleItemParentIdChanged>,
        IHandle<OverheadCostScheduleBulkItemParentIdChanged>
    {
        public CheckOverheadParentChildFeatureAndQueueMessageToClient(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(OverheadCostScheduleItemParentIdChanged fact)
        {
            // Only the project id is needed, because the check looks at the whole project and not
            // at the moved item.
            DoParentChildInUseMessage(fact.ProjectId);
        }

        /// <summary>
        /// The check runs again on every call, so each fact sees the current state of the project.
        /// </summary>
        private void DoParentChildInUseMessage(Guid projectId)
        {
            var parentChildRelationshipExistsCheck = new ParentChildRelationshipExistsCheck(projectId);
            DomainChecks.Check(parentChildRelationshipExistsCheck);

            // The first call creates and queues the message and sets the flag. Later calls reuse
            // the stored message.
            if (!_parentChildRelationshipMessageQueued)
            {
                _parentChildRelationshipMessage =
                    new OverheadParentChildUpdateMessage(projectId, parentChildRelationshipExistsCheck.Result);
                UnitOfWork.QueueMessage(_parentChildRelationshipMessage);
                _parentChildRelationshipMessageQueued = true;
            }

            // The flag is OR-ed, so once any call finds a relationship it stays true. For example,
            // results false then true give true, and true then false also give true.
            _parentChildRelationshipMessage.ParentChildInUse = _parentChildRelationshipMessage.ParentChildInUse ||
                                                               parentChildRelationshipExistsCheck.Result;
        }


        public void Handle(OverheadCostScheduleBulkItemParentIdChanged fact)
        {
            DoOverheadParentChildUpdateMessage(fact.ProjectId, fact.CostScheduleItems);
        }

        private void
            DoOverheadParentChildUpdateMessage(Guid projectId, ICostScheduleItem[] costScheduleItems)
        {
            // An empty batch returns before anything is queued, so no empty message is sent.
            if (!costScheduleItems.Any())
            {
                return;
            }

            if (!_bulkParentChangedMessageQueued)
            {
                // Both dictionaries start empty and are filled below, including on the call that
                // queues the message.
                _bulkParentChangedMessage = new OverheadCostScheduleItemBulkParentChangedMessage(projectId)
                {
                    ParentIdByItemId = new System.Collections.Generic.Dictionary<Guid, Guid>(),
                    EffectiveParentIdByItemId = new System.Collections.Generic.Dictionary<Guid, Guid>()
                };
                UnitOfWork.QueueMessage(_bulkParentChangedMessage);
                _bulkParentChangedMessageQueued = true;
            }

            // Entries are keyed by item id, so an item that appears in several batches keeps only
            // its latest parent and effective parent.
            costScheduleItems.ForEach(csi =>
            {
                _bulkParentChangedMessage.ParentIdByItemId[csi.Id] = csi.ParentId;
                _bulkParentChangedMessage.EffectiveParentIdByItemId[csi.Id] = csi.EffectiveParentId;
            });
        }

        /// <summary>
        /// The two flags are independent, so one instance can queue both messages, one of each
        /// type.
        /// </summary>
        private bool _parentChildRelationshipMessageQueued = false;
        private bool _bulkParentChangedMessageQueued = false;
        private OverheadParentChildUpdateMessage _parentChildRelationshipMessage;
        private OverheadCostScheduleItemBulkParentChangedMessage _bulkParentChangedMessage;
    }
}
