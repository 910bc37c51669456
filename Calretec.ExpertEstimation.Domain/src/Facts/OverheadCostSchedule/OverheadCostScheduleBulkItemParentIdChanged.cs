/*
 * Overhead form of the bulk parent id change. It adds no state and passes only the project id to
 * its base.
 */
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule;
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.OverheadCostSchedule
{
    public class OverheadCostScheduleBulkItemParentIdChanged : CostScheduleBulkItemParentIdChanged
    {
        public OverheadCostScheduleBulkItemParentIdChanged(Guid projectId) : base(projectId)
        {
        }
    }
}
