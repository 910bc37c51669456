/*
 * Handles an applied-factor change on a base resource by scheduling a Resources calculation for
 * the fact's project. The calculation is scoped to a one-element array holding that resource's id,
 * with false as the final argument.
 */
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAResource.ChangesAppliedFactor
{
    /// <summary>
    /// Schedules a costs calculation for only the resource whose factor changed.
    /// </summary>
    public class ScheduleResourceCalculations: EventHandlerBase, IHandle<BaseResourceAppliedFactorChanged>, IHandleFacts
    {
        public ScheduleResourceCalculations(IUnitOfWork unitOfWork) : base(unitOfWork) { }
        
        public void Handle(BaseResourceAppliedFactorChanged fact)
        {
            // A fresh array is built per fact, so repeated facts for one resource each schedule
            // their own call.
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.Resources, new[] { fact.BaseResource.Id }, false);
        }
    }
}
