/*
 * Fact listing the cost schedule items deleted from a project in one operation; the constructor
 * keeps the caller's array reference, not a copy.
 */
using System;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Facts.CostSchedule
{
    public class CostScheduleItemsDeleted : ProjectRelatedFact
    {
        public CostScheduleItemsDeleted(Guid projectId, ICostScheduleItem[] items) : base(projectId)
        {
            CostScheduleItems = items;
        }

        #region Properties
        public ICostScheduleItem[] CostScheduleItems { get; set; }

        #endregion
    }
}
