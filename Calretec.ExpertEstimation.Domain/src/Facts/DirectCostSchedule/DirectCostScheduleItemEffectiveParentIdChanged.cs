/*
 * Fact recording a change of a direct item's effective parent, holding the item and the effective
 * parent id it had before.
 */
using System;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Facts.DirectCostSchedule
{
    public class DirectCostScheduleItemEffectiveParentIdChanged : ProjectRelatedFact
    {
        public DirectCostScheduleItemEffectiveParentIdChanged(Guid projectId, ICostScheduleItem costScheduleItem, Guid fromEffectiveParentId) : base(projectId)
        {
            CostScheduleItem = costScheduleItem;
            FromEffectiveParentId = fromEffectiveParentId;
        }

        /// <summary>
        /// Typed as the general ICostScheduleItem, not the direct-item interface.
        /// </summary>
        public ICostScheduleItem CostScheduleItem { get; set; }
        public Guid FromEffectiveParentId { get; set; }
    }
}
