/*
 * Fact telling, through a single flag, whether a project has any direct cost schedule items after
 * their count changed.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.DirectCostSchedule
{
    public class DirectCostScheduleCountChanged : ProjectRelatedFact
    {
        public DirectCostScheduleCountChanged(Guid projectId, bool hasDirectCostScheduleItems) : 
            base(projectId)
        {
            HasDirectCostScheduleItems = hasDirectCostScheduleItems;
        }

        public bool HasDirectCostScheduleItems { get; set; }
    }
}
