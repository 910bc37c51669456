/*
 * When take-off defines are added, schedules a take-off calculation for the fact's project on the
 * unit of work. Client messaging for the same fact is done by the sibling QueueMessageToClients
 * handler.
 */
using Calretec.ExpertEstimation.Domain.Facts.TakeOffDefines;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;


namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenTakeOffDefines.GetsAdded
{
    public class ScheduleCalculations : EventHandlerBase, IHandle<TakeOffDefinesAdded>
    {
        public  ScheduleCalculations(IUnitOfWork unitOfWork ) : base(unitOfWork) { }

        public void Handle( TakeOffDefinesAdded fact )
        {
            this.UnitOfWork.ScheduleCalculation( fact.ProjectId, ScheduledCalculationType.TakeOffs );
        }
    }
}
