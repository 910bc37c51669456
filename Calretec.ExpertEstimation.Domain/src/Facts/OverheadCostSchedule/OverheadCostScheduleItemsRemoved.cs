/*
 * Records overhead cost schedule items removed from a project. The protected setter lets derived
 * facts replace the array, but outside code cannot.
 */
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.OverheadCostSchedule
{
    public class OverheadCostScheduleItemsRemoved : ProjectRelatedFact
    {
        public OverheadCostScheduleItemsRemoved(Guid projectId, IOverheadCostScheduleItem[] items) : base(projectId)
        {
            Items = items;
        }

        public IOverheadCostScheduleItem[] Items { get; protected set; }
    }
}
