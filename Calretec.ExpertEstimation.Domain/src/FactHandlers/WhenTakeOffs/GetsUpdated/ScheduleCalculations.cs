/*
 * Reacts to a TakeOffsUpdated fact by asking the unit of work to schedule a take-off calculation
 * for the project named in the fact; when and how it runs is left to the unit of work.
 */
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Facts.TakeOffs;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenTakeOffs.GetsUpdated
{
    /// <summary>
    /// Schedules a take-off recalculation for the project after take-offs are updated.
    /// </summary>
    public class ScheduleCalculations : EventHandlerBase, IHandle<TakeOffsUpdated>
    {
        public ScheduleCalculations(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }
        public void Handle(TakeOffsUpdated fact)
        {
            // Only the fact's project id is used, so the calculation is queued for that one
            // project.
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.TakeOffs);
        }
    }
}
