/*
 * Fact for a bulk parent-id change; the constructor takes only the project id, so
 * CostScheduleItems stays null until assigned afterwards.
 */
using System;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Facts.CostSchedule
{
    public class CostScheduleBulkItemParentIdChanged : ProjectRelatedFact
    {
        public CostScheduleBulkItemParentIdChanged(Guid projectId) : base(projectId)
        {
        }

        public ICostScheduleItem[] CostScheduleItems { get; set; }
    }
}
