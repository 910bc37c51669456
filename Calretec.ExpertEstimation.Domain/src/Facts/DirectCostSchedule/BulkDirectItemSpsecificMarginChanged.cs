/*
 * Direct-cost variant of the bulk item-specific margin fact; it adds no members and differs from
 * its base only by type.
 */
using System;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Facts.DirectCostSchedule
{
    public class BulkDirectItemSpsecificMarginChanged : Facts.CostSchedule.BulkItemSpecificMarginChanged
    {
        public BulkDirectItemSpsecificMarginChanged(Guid projectId, ICostScheduleItem[] updatedItems)
            : base(projectId, updatedItems)
        {
        }
    }
}
