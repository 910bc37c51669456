/*
 * Requests a spread calculation for the project whenever a direct cost schedule item's nomination
 * changes.
 */
using Calretec.ExpertEstimation.Domain.Facts.DirectCostSchedule;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenADirectCostScheduleItem.ChangesNomination
{
    public class ScheduleASpreadCalculation : EventHandlerBase, IHandle<DirectCostScheduleItemNominationChanged>, IHandleFacts
    {
        public ScheduleASpreadCalculation(IUnitOfWork unitOfWork)
           : base(unitOfWork) { }

        public void Handle(DirectCostScheduleItemNominationChanged fact)
        {
            // The request names only the project and the spread type, with no item id, so it
            // covers the whole project.
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.Spread);
        }
    }
}
