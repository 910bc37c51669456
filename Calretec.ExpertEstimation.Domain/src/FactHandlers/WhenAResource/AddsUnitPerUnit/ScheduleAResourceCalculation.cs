/*
 * Schedules a Resources calculation for the fact's project each time a unit-per-unit is added to a
 * resource.
 */
using Calretec.ExpertEstimation.Domain.Extensions;
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAResource.AddsUnitPerUnit
{
    public class ScheduleAResourceCalculation : EventHandlerBase, IHandle<BaseResourceUnitPerUnitAdded>
    {
        public ScheduleAResourceCalculation(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        /// <summary>
        /// The resource id is passed on its own rather than in an array, so a different
        /// ScheduleCalculation overload handles it.
        /// </summary>
        public void Handle(BaseResourceUnitPerUnitAdded fact) =>
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.Resources, fact.BaseResource.Id);
    }
}
