namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenADirectCostScheduleItem.ChangesUserColumnValue
{
    using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.NestedCollectionDtos;
    using System;
    using System.Collections.Generic;
    using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Direct;
    using Calretec.ExpertEstimation.Domain.Interfaces;
    using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Direct;


    /// <summary>
    /// Batches user column changes into one client message per column, keyed by item id.
    /// </summary>
    public class QueueMessageToClients : EventHandlerBase,
                                         IHandle<DirectCostScheduleItemUserColumnValueChanged>
    {
        private readonly Dictionary<Guid, Dictionary<Guid, UserDefinedColumnValueDto>> _columnValuesByColumnId = new Dictionary<Guid, Dictionary<Guid, UserDefinedColumnValueDto>>();

        public QueueMessageToClients(IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        /// <summary>
        /// A message is queued on the first fact for each column and holds that column's dictionary
        /// by reference, so values added by later facts still reach it. For a repeated item and
        /// column only the last value is kept.
        /// </summary>
        public void Handle(DirectCostScheduleItemUserColumnValueChanged fact)
        {
            Dictionary<Guid, UserDefinedColumnValueDto> columnValuesByItemId;
            if (!_columnValuesByColumnId.TryGetValue(fact.ColumnId, out columnValuesByItemId))
            {
                columnValuesByItemId = new Dictionary<Guid, UserDefinedColumnValueDto>();
                _columnValuesByColumnId.Add(fact.ColumnId, columnValuesByItemId);
                UnitOfWork.QueueMessage(new DirectCostScheduleItemUserColumnValuesChangedMessage(fact.ProjectId) { ColumnValuesByItemId = columnValuesByItemId });
            }

            // The item must already hold a value for this column id, or the indexer throws.
            columnValuesByItemId[fact.Item.Id] = new UserDefinedColumnValueDto(fact.ColumnId, fact.Item.UserColumnValues[fact.ColumnId]);
        }
    }
}
