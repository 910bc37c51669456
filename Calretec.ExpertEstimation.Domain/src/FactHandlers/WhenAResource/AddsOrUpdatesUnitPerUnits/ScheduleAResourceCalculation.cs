/*
 * Schedules a Resources calculation, limited to the changed resource's id, each time a resource's
 * unit-per-unit values change.
 */
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAResource.AddsOrUpdatesUnitPerUnits
{
    public class ScheduleAResourceCalculation : EventHandlerBase, IHandle<BaseResourceUnitPerUnitsChanged>
    {
        public ScheduleAResourceCalculation(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(BaseResourceUnitPerUnitsChanged fact) =>
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.Resources, new[] { fact.BaseResource.Id });
    }
}
