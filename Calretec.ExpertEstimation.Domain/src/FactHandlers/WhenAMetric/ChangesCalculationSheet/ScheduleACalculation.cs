/*
 * Asks the unit of work for a Metrics calculation of the whole project after a calculation sheet
 * changes.
 */
using Calretec.ExpertEstimation.Domain.Facts.Metrics;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAMetric.ChangesCalculationSheet
{
    public class ScheduleACalculation : EventHandlerBase, IHandle<MetricCalculationSheetChanged>
    {
        public ScheduleACalculation(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(MetricCalculationSheetChanged fact)
        {
            // No metric ids are given, so the scheduled calculation isn't limited to particular
            // metrics.
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.Metrics);
        }
    }
}
