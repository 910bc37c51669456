/*
 * Schedules a resource-template calculation that covers every newly created template in a project.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Facts.ResourceCalculationTemplates;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAResourceCalculationTemplate.GetsCreated
{
    public class ScheduleACalculation : EventHandlerBase, IHandle<ResourceCalculationTemplatesAdded>,
        IHandleFacts
    {
        public ScheduleACalculation(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(ResourceCalculationTemplatesAdded fact)
        {
            // All new ids go in one array, so a single request covers the whole batch rather than
            // one per template; false is passed as the final argument.
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.ResourceTemplates,
                fact.NewResourceCalculationTemplates.Select(t => t.Id).ToArray(), false);
        }
    }
}
