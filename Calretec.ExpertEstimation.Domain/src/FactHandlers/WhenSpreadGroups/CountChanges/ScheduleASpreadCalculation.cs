/*
 * Schedules a spread calculation for the project on the unit of work whenever the spread-group
 * count changes. The client message for the same fact is queued by the sibling
 * QueueMessageToClients handler.
 */
using Calretec.ExpertEstimation.Domain.Facts.SpreadGroups;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;


namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenSpreadGroups.CountChanges
{
    public class ScheduleASpreadCalculation : EventHandlerBase, IHandle<SpreadGroupCountChanged>
    {
        public ScheduleASpreadCalculation(IUnitOfWork unitOfWork) : base(unitOfWork) { }

        public void Handle(SpreadGroupCountChanged fact)
        {
            this.UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.Spread);
        }
    }
}
