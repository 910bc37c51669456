/*
 * Fact recording a bulk change of item-specific margin for a project, carrying the affected cost
 * schedule items as one array.
 */
using System;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Facts.CostSchedule
{
    public class BulkItemSpecificMarginChanged : ProjectRelatedFact
    {
        public BulkItemSpecificMarginChanged(Guid projectId, ICostScheduleItem[] updatedItems) :
            base(projectId)
        {
            UpdatedItems = updatedItems;
        }

        public ICostScheduleItem[] UpdatedItems { get; private set; }
    }
}
