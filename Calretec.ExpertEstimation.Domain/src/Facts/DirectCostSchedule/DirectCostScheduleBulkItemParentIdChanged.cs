/*
 * Direct-cost subtype of the bulk parent-id fact that adds nothing but its type; CostScheduleItems
 * is still set after construction.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.DirectCostSchedule
{
    public class DirectCostScheduleBulkItemParentIdChanged : CostSchedule.CostScheduleBulkItemParentIdChanged
    {
        public DirectCostScheduleBulkItemParentIdChanged(Guid projectId) : base(projectId)
        {
        }
    }
}
