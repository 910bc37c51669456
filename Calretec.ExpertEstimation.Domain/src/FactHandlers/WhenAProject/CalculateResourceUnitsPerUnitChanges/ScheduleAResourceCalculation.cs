/*
 * Reacts to a CalculateResourceUnitsPerUnitChanged fact by queuing a Resources calculation on the
 * unit of work for the fact's project. No figures are computed here.
 */
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.CalculateResourceUnitsPerUnitChanges
{
    /// <summary>
    /// Changing the resource units-per-unit setting schedules a resource recalculation for the
    /// project.
    /// </summary>
    public class ScheduleAResourceCalculation : EventHandlerBase, IHandle<CalculateResourceUnitsPerUnitChanged>
    {
        public ScheduleAResourceCalculation(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(CalculateResourceUnitsPerUnitChanged fact)
        {
            // The id is read from fact.Project, so this throws if Project is null. No item ids are
            // passed, unlike the item-scoped handlers.
            UnitOfWork.ScheduleCalculation(fact.Project.Id, ScheduledCalculationType.Resources);
        }
    }
}
