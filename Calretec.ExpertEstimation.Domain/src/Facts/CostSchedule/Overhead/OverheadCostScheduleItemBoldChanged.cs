/*
 * Fact recording that an overhead item's bold setting changed, keeping the item and the setting it
 * had before.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;

namespace Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Overhead
{
    public class OverheadCostScheduleItemBoldChanged : ProjectRelatedFact
    {
        public OverheadCostScheduleItemBoldChanged( Guid projectId, IOverheadCostScheduleItem item, bool previousValue) :
            base(projectId)
        {
            Item = item;
            PreviousValue = previousValue;
        }

        public IOverheadCostScheduleItem Item { get; set; }

        /// <summary>
        /// A plain bool, unlike the nullable previous values in the other overhead facts, since
        /// bold is simply on or off.
        /// </summary>
        public bool PreviousValue { get; set; }
    }
}
