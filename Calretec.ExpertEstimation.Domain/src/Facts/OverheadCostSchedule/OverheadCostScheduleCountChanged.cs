/*
 * Reports whether a project's overhead cost schedule has any items. Only this boolean is carried,
 * not an item count.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.OverheadCostSchedule
{
    public class OverheadCostScheduleCountChanged : ProjectRelatedFact
    {
        public OverheadCostScheduleCountChanged(Guid projectId, bool hasOverheadCostScheduleItems) : base(projectId)
        {
            HasOverheadCostScheduleItems = hasOverheadCostScheduleItems;
        }

        public bool HasOverheadCostScheduleItems { get; set; }
    }
}
