/*
 * Fact recording that one cost schedule item moved to a new parent, keeping the item and the
 * parent id it moved from.
 */
using System;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Facts.CostSchedule
{
    public class CostScheduleItemParentIdChanged : ProjectRelatedFact
    {
        public CostScheduleItemParentIdChanged(Guid projectId, ICostScheduleItem costScheduleItem,
            Guid fromParentId) : base(projectId)
        {
            CostScheduleItem = costScheduleItem;
            FromParentId = fromParentId;
        }

        #region Properties
        public ICostScheduleItem CostScheduleItem { get; set; }

        /// <summary>
        /// This is the old parent id; the fact has no separate field for the new parent.
        /// </summary>
        public Guid FromParentId { get; set; }

        #endregion
    }
}
