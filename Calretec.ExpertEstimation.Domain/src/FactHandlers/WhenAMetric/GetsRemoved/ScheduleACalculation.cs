/*
 * Schedules a metrics calculation for the project whenever metrics are removed.
 */
using Calretec.ExpertEstimation.Domain.Facts.Metrics;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAMetric.GetsRemoved
{
    public class ScheduleACalculation : EventHandlerBase, IHandle<MetricsRemoved>
    {
        public ScheduleACalculation(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(MetricsRemoved fact)
        {
            // Only the project id and calculation type are given; no item ids narrow the request.
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.Metrics);
        }
    }
}
