/*
 * Overhead form of the bulk item-specific margin change. It adds no state and passes the project
 * id and updated items straight through, so only its type marks it as overhead.
 */
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule;
using Calretec.ExpertEstimation.Domain.Interfaces;
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.OverheadCostSchedule
{
    public class BulkOverheadItemSpecsificMarginChanged : BulkItemSpecificMarginChanged
    {
        public BulkOverheadItemSpecsificMarginChanged(Guid projectId, ICostScheduleItem[] updatedItems) : base(projectId, updatedItems)
        {
        }
    }
}
