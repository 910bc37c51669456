/*
 * Overhead form of the parent change. It reuses the direct cost schedule fact and passes on the
 * item and its previous parent id.
 */
using Calretec.ExpertEstimation.Domain.Facts.DirectCostSchedule;
using Calretec.ExpertEstimation.Domain.Interfaces;
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.OverheadCostSchedule
{
    public class OverheadCostScheduleItemParentIdChanged : DirectCostScheduleItemParentIdChanged
    {
        public OverheadCostScheduleItemParentIdChanged(Guid projectId, ICostScheduleItem costScheduleItem, Guid fromParentId) : base(projectId, costScheduleItem, fromParentId)
        {
        }
    }
}
