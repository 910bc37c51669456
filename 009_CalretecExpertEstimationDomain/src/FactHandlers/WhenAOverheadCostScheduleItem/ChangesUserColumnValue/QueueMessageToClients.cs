using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Overhead;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.NestedCollectionDtos;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Overhead;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAOverheadCostScheduleItem.ChangesUserColumnValue
{
    /// <summary>
    /// Batches custom column value changes into a single client message for all the facts this
    /// handler instance receives.
    /// </summary>
    public class QueueMessageToClients : EventHandlerBase, IHandle<OverheadCostScheduleItemUserColumnValueChanged>
    {
        private bool _messageQueued;
        private readonly Dictionary<Guid, UserDefinedColumnValueDto> _columnValuesByItemId = new Dictionary<Guid, UserDefinedColumnValueDto>();
    
        public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(OverheadCostScheduleItemUserColumnValueChanged fact)
        {
            // The message is queued only on the first fact. Later facts only add to the
            // dictionary, so the batching depends on the message keeping this same dictionary
            // instance.
            if (!_messageQueued)
            {
                UnitOfWork.QueueMessage(new OverheadCostScheduleItemUserColumnValueChangedMessage(fact.ProjectId) { ColumnValuesByItemId = _columnValuesByItemId });
                _messageQueued = true;
            }

            // The indexer overwrites the entry. When one item changes several times, only the last
            // column and value are sent.
            _columnValuesByItemId[fact.Item.Id] = new UserDefinedColumnValueDto(fact.ColumnId, fact.Item.UserColumnValues[fact.ColumnId]);
        }
    }
}
