/*
 * Reacts to a CalculateUnfinishedItemsChanged fact by scheduling a resources calculation for that
 * project through the unit of work, for every such fact, with no checks or state of its own.
 */
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.CalculateUnfinishedItemsChanges
{
    public class ScheduleAResourceCalculation : EventHandlerBase, IHandle<CalculateUnfinishedItemsChanged>
    {
        public ScheduleAResourceCalculation(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(CalculateUnfinishedItemsChanged fact)
        {
            UnitOfWork.ScheduleCalculation(fact.Project.Id, ScheduledCalculationType.Resources);
        }
    }
}
