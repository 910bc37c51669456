/*
 * Fact recording a direct item's move to a new parent along with the old parent id; it has the
 * same shape as CostScheduleItemParentIdChanged but does not derive from it.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Facts.DirectCostSchedule
{
    public class DirectCostScheduleItemParentIdChanged : ProjectRelatedFact
    {
        public DirectCostScheduleItemParentIdChanged(Guid projectId, ICostScheduleItem costScheduleItem, Guid fromParentId) : base(projectId)
        {
            CostScheduleItem = costScheduleItem;
            FromParentId = fromParentId;
        }

        /// <summary>
        /// Typed as ICostScheduleItem, not IDirectCostScheduleItem.
        /// </summary>
        public ICostScheduleItem CostScheduleItem { get; set; }
        public Guid FromParentId { get; set; }
    }
}
