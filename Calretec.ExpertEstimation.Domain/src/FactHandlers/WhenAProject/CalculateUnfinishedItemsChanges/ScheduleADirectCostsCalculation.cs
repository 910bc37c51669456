/*
 * Reacts to a change of the calculate-unfinished-items setting by asking the unit of work to
 * schedule a direct cost calculation for the changed project.
 */
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.CalculateUnfinishedItemsChanges
{
    /// <summary>
    /// Changing the calculate-unfinished-items setting schedules a direct costs recalculation for
    /// the project.
    /// </summary>
    public class ScheduleADirectCostsCalculation : EventHandlerBase, IHandle<CalculateUnfinishedItemsChanged>
    {
        public ScheduleADirectCostsCalculation(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(CalculateUnfinishedItemsChanged fact)
        {
            // Only the project id and calculation type are passed on; a separate handler schedules
            // overhead costs for the same fact.
            UnitOfWork.ScheduleCalculation(fact.Project.Id, ScheduledCalculationType.DirectCostSchedule);
        }
    }
}
