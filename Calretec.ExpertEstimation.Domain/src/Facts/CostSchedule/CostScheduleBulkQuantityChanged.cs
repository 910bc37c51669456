/*
 * Fact for a bulk quantity change, carrying the changed items and a flag; both are set after
 * construction rather than through the constructor.
 */
using System;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Facts.CostSchedule
{
    public class CostScheduleBulkQuantityChanged : ProjectRelatedFact
    {
        #region Properties

        public CostScheduleBulkQuantityChanged(Guid projectId) : base(projectId)
        {
        }

        public ICostScheduleItem[] CostScheduleItems { get; set; }

        public bool IneligileCostEstimateLinesExist { get; set; }
        #endregion
    }
}
