/*
 * On CarbonFactorsUpdated, schedules a Resources calculation for the project. Facts with
 * FactorGroupingChanged set return before scheduling anything.
 */
using Calretec.ExpertEstimation.Domain.Facts.CarbonProfiles;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenACarbonFactor.GetsUpdated
{
    public sealed class ScheduleACalculation : EventHandlerBase, IHandle<CarbonFactorsUpdated>
    {
        public ScheduleACalculation(IUnitOfWork unitOfWork) : base(unitOfWork) { }

        public void Handle(CarbonFactorsUpdated fact)
        {
            if (fact.FactorGroupingChanged) return;
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.Resources, false);
        }
    }
}
