/*
 * On CarbonProfileFieldChanged, schedules a Resources calculation for the project, but only when
 * the changed field is Factors.
 */
using Calretec.ExpertEstimation.Domain.Facts.CarbonProfiles;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Enums.Fields;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenACarbonProfile.ChangesField
{
    public sealed class ScheduleACalculation : EventHandlerBase, IHandle<CarbonProfileFieldChanged>
    {
        public ScheduleACalculation(IUnitOfWork unitOfWork) : base(unitOfWork) { }

        public void Handle(CarbonProfileFieldChanged fact)
        {
            // Changes to any other profile field return here without scheduling.
            if (fact.Field != CarbonProfileField.Factors) return;
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.Resources, false);
        }
    }
}
