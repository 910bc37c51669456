using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Overhead;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.NestedCollectionDtos;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Overhead;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAOverheadCostScheduleItem.ChangesUserColumnValue
{
    /// <summary>
    /// Batches custom column value changes into one client message per column, keyed by item id.
    /// </summary>
    public class QueueMessageToClients : EventHandlerBase, IHandle<OverheadCostScheduleItemUserColumnValueChanged>
    {
        private readonly Dictionary<Guid, Dictionary<Guid, UserDefinedColumnValueDto>> _columnValuesByColumnId = new Dictionary<Guid, Dictionary<Guid, UserDefinedColumnValueDto>>();
    
        public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(OverheadCostScheduleItemUserColumnValueChanged fact)
        {
            // A message is queued on the first fact for each column and holds that column's
            // dictionary by reference, so values added by later facts still reach it. For a
            // repeated item and column only the last value is kept.
            Dictionary<Guid, UserDefinedColumnValueDto> columnValuesByItemId;
            if (!_columnValuesByColumnId.TryGetValue(fact.ColumnId, out columnValuesByItemId))
            {
                columnValuesByItemId = new Dictionary<Guid, UserDefinedColumnValueDto>();
                _columnValuesByColumnId.Add(fact.ColumnId, columnValuesByItemId);
                UnitOfWork.QueueMessage(new OverheadCostScheduleItemUserColumnValueChangedMessage(fact.ProjectId) { ColumnValuesByItemId = columnValuesByItemId });
            }

            columnValuesByItemId[fact.Item.Id] = new UserDefinedColumnValueDto(fact.ColumnId, fact.Item.UserColumnValues[fact.ColumnId]);
        }
    }
}
