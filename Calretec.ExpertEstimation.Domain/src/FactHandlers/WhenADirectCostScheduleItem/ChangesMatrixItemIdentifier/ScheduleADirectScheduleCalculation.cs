/*
 * Requests a direct cost schedule calculation whenever an item's matrix item identifier changes.
 */
using Calretec.ExpertEstimation.Domain.Extensions;
using Calretec.ExpertEstimation.Domain.Facts.DirectCostSchedule;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenADirectCostScheduleItem.ChangesMatrixItemIdentifier
{
    public class ScheduleADirectScheduleCalculation : EventHandlerBase, IHandle<DirectCostScheduleItemMatrixItemChanged>, IHandleFacts
    {
        public ScheduleADirectScheduleCalculation(IUnitOfWork unitOfWork)
           : base(unitOfWork) { }

        public void Handle(DirectCostScheduleItemMatrixItemChanged fact)
        {
            // The item id is passed with the request, which ties this calculation to the changed
            // item rather than to the whole project.
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.DirectCostSchedule, fact.Item.Id);
        }
    }
}
