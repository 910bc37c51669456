/*
 * Asks for a Metrics calculation of the project after a metric's minimum changes.
 */
using Calretec.ExpertEstimation.Domain.Facts.Metrics;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAMetric.ChangesMinimum
{
    public class ScheduleACalculation : EventHandlerBase, IHandle<MetricMinimumChanged>
    {
        public ScheduleACalculation(IUnitOfWork unitOfWork) : base(unitOfWork)
        {}

        public void Handle(MetricMinimumChanged fact)
        {
            // Passes only the changed metric's id, as the maximum handler does.
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.Metrics, new[] { fact.Metric.Id });
        }
    }
}
