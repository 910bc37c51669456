/*
 * Asks for a project-wide Metrics calculation when one or several metrics are pasted.
 */
using Calretec.ExpertEstimation.Domain.Facts.Metrics;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;
using System;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAMetric.GetsPasted
{
    /// <summary>
    /// Both facts share one private method, so they schedule the same calculation.
    /// </summary>
    public class ScheduleACalculation : EventHandlerBase, IHandle<MetricPasted>, IHandle<MetricsPasted>
    {
        public ScheduleACalculation(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(MetricPasted fact)
        {
            ScheduleCalculation(fact.ProjectId);
        }

        public void Handle(MetricsPasted fact)
        {
            ScheduleCalculation(fact.ProjectId);
        }

        /// <summary>
        /// No metric ids are given, so the calculation isn't limited to the pasted metrics.
        /// </summary>
        private void ScheduleCalculation(Guid projectId)
        {
            UnitOfWork.ScheduleCalculation(projectId, ScheduledCalculationType.Metrics);
        }
    }
}
