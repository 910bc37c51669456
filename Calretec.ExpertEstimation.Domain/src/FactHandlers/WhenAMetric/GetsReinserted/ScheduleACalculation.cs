/*
 * Asks for a Metrics calculation of the whole project when metrics are reinserted.
 */
using Calretec.ExpertEstimation.Domain.Facts.Metrics;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAMetric.GetsReinserted
{
    public class ScheduleACalculation : EventHandlerBase, IHandle<MetricsReinserted>
    {
        public ScheduleACalculation(IUnitOfWork unitOfWork) : base(unitOfWork)
        {        }

        public void Handle(MetricsReinserted fact)
        {
            // No metric ids are given, so the calculation covers the project.
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.Metrics);
        }
    }
}
