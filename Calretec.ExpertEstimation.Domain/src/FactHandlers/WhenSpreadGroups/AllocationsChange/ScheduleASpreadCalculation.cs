/*
 * Reacts to a change in spread-group allocations. It does not compute anything here; it schedules
 * a spread calculation for the fact's project on the unit of work.
 */
using Calretec.ExpertEstimation.Domain.Facts.SpreadGroups;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;


namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenSpreadGroups.AllocationsChange
{
    public class ScheduleASpreadCalculation : EventHandlerBase, IHandle<SpreadGroupAllocationsChanged>
    {
        public ScheduleASpreadCalculation(IUnitOfWork unitOfWork) : base(unitOfWork) { }

        public void Handle( SpreadGroupAllocationsChanged fact )
        {
            this.UnitOfWork.ScheduleCalculation( fact.ProjectId, ScheduledCalculationType.Spread );
        }
    }
}
