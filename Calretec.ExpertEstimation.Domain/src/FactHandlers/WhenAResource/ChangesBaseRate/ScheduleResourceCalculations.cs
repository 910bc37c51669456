/*
 * Reacts to a base rate update by scheduling a Resources calculation in the fact's project. It is
 * scoped to a one-element array with the updated base resource's id, and false is passed last.
 */
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAResource.ChangesBaseRate
{
    /// <summary>
    /// Schedules a costs calculation for only the resource whose base rate changed.
    /// </summary>
    public class ScheduleResourceCalculations: EventHandlerBase, IHandle<BaseResourceBaseRateUpdated>, IHandleFacts
    {
        public ScheduleResourceCalculations(IUnitOfWork unitOfWork) : base(unitOfWork) { }
        
        public void Handle(BaseResourceBaseRateUpdated fact)
        {
            // The id is read from fact.BaseResource, which must be set.
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.Resources, new[] { fact.BaseResource.Id }, false);
        }
    }
}
