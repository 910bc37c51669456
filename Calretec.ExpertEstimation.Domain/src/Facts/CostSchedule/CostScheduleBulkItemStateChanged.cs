/*
 * Fact for a bulk state change of cost schedule items; the constructor does not set
 * CostScheduleItems, which stays null until assigned.
 */
using System;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Facts.CostSchedule
{
    public class CostScheduleBulkItemStateChanged : ProjectRelatedFact
    {
        #region Properties
        public CostScheduleBulkItemStateChanged(Guid projectId) : base (projectId)
        {
        }

        public ICostScheduleItem[] CostScheduleItems { get; set; }

        #endregion
    }
}
