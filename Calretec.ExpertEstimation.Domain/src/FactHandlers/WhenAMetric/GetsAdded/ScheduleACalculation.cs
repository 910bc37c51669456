/*
 * Asks for a Metrics calculation of the whole project when a metric is added.
 */
using Calretec.ExpertEstimation.Domain.Facts.Metrics;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAMetric.GetsAdded
{
    public class ScheduleACalculation : EventHandlerBase, IHandle<MetricAdded>
    {
        public ScheduleACalculation(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(MetricAdded fact)
        {
            // No metric ids are given, so the calculation isn't limited to the new metric.
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.Metrics);
        }
    }
}
