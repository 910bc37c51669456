/*
 * Schedules a project margins calculation each time margins change.
 */
using Calretec.ExpertEstimation.Domain.Facts.Margin;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAMarginChanges
{
    public class ScheduleAProjectMarginsCalculation : EventHandlerBase, IHandle<MarginChanged>
    {
        public ScheduleAProjectMarginsCalculation(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(MarginChanged fact)
        {
            // Unlike the per-item schedules, no item ids are passed here, and the false is passed
            // through as is.
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.ProjectMargins, false);
        }
    }
}
