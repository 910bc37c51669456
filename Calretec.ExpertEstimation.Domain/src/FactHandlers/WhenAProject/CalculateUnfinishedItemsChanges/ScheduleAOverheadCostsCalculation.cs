/*
 * Reacts to a CalculateUnfinishedItemsChanged fact by asking the unit of work to schedule an
 * overhead cost schedule calculation for the fact's project, with no condition and no state of its
 * own.
 */
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.CalculateUnfinishedItemsChanges
{
    public class ScheduleAOverheadCostsCalculation : EventHandlerBase, IHandle<CalculateUnfinishedItemsChanged>
    {
        public ScheduleAOverheadCostsCalculation(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(CalculateUnfinishedItemsChanged fact)
        {
            UnitOfWork.ScheduleCalculation(fact.Project.Id, ScheduledCalculationType.OverheadCostSchedule);
        }
    }
}
