/*
 * Records a change to a user column value on a direct cost schedule item; ColumnId identifies the
 * column, and the prior value is kept as a string while the item is held by reference.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;

namespace Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Direct
{
    public class DirectCostScheduleItemUserColumnValueChanged : ProjectRelatedFact
    {
        public DirectCostScheduleItemUserColumnValueChanged(Guid projectId, IDirectCostScheduleItem item, Guid columnId, string previousValue)
            : base(projectId)
        {
            Item = item;
            ColumnId = columnId;
            PreviousValue = previousValue;
        }

        public IDirectCostScheduleItem Item { get; set; }

        public Guid ColumnId { get; set; }
        public string PreviousValue { get; set; }
    }
}
