/*
 * Handles a change to an overhead cost schedule item's quoted flag in two steps: it records the
 * new flag for clients in one batched message, then sets the item's state from that flag. The
 * message is queued on the first fact with this handler's empty dictionary. Each fact writes its
 * item's flag into that dictionary before updating the item's state.
 */
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Overhead;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Overhead;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAOverheadCostScheduleItem.ChangesIsQuoted
{
    public class QueueMessageToClientsThenUpdateTheItemState : EventHandlerBase, IHandle<OverheadCostScheduleItemIsQuotedChanged>
    {
        private bool _messageQueued;

        private readonly Dictionary<Guid, bool> _isQuotedByItemId = new Dictionary<Guid, bool>();

        public QueueMessageToClientsThenUpdateTheItemState(IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        public void Handle(OverheadCostScheduleItemIsQuotedChanged fact)
        {
            if (_messageQueued == false)
            {
                UnitOfWork.QueueMessage(new OverheadCostScheduleItemIsQuotedChangedMessage(fact.ProjectId)
                {
                    IsQuotedByItemId = _isQuotedByItemId
                });

                _messageQueued = true;
            }

            _isQuotedByItemId[fact.Item.Id] = fact.Item.IsQuoted;

            UpdateItemState(fact.ProjectId, fact.Item);
        }

        private void UpdateItemState(Guid projectId, IOverheadCostScheduleItem item)
        {
            // A quoted item becomes Provisional and an unquoted one becomes Unfinished; the
            // project id is passed straight through to SetItemState.
            item.SetItemState(projectId, item.IsQuoted ? CostScheduleItemState.Provisional : CostScheduleItemState.Unfinished);
        }
    }
}
