/*
 * Schedules a project margins calculation whenever a project's estimated costs results have been
 * calculated. Only the fact's project id is used.
 */
using Calretec.ExpertEstimation.Domain.Facts.EstimatedCosts;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenEstimatedCosts.GetCalculated
{
    public class ScheduleProjectMarginCalculations : EventHandlerBase, IHandle<EstimatedCostsResultsCalculated>
    {
        public ScheduleProjectMarginCalculations(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(EstimatedCostsResultsCalculated fact)
        {
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.ProjectMargins);
        }
    }
}
