/*
 * Overhead form of the effective-parent change. It reuses the direct cost schedule fact and passes
 * on the item and its previous effective parent id.
 */
using Calretec.ExpertEstimation.Domain.Facts.DirectCostSchedule;
using Calretec.ExpertEstimation.Domain.Interfaces;
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.OverheadCostSchedule
{
    public class OverheadCostScheduleItemEffectiveParentIdChanged : DirectCostScheduleItemEffectiveParentIdChanged
    {
        public OverheadCostScheduleItemEffectiveParentIdChanged(Guid projectId, ICostScheduleItem costScheduleItem, Guid fromEffectiveParentId) : base(projectId, costScheduleItem, fromEffectiveParentId)
        {
        }
    }
}
