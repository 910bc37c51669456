/*
 * Schedules a resource-template calculation for the renamed template when its name changes.
 */
using Calretec.ExpertEstimation.Domain.Extensions;
using Calretec.ExpertEstimation.Domain.Facts.ResourceCalculationTemplates;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAResourceCalculationTemplate.ChangesName
{
    public class ScheduleACalculation : EventHandlerBase, IHandle<ResourceCalculationTemplateNameChanged>,
        IHandleFacts
    {
        public ScheduleACalculation(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }


        public void Handle(ResourceCalculationTemplateNameChanged fact)
        {
            // Passes the renamed template's id alongside the project, the same form used when a
            // template's calculation sheet is updated.
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.ResourceTemplates,
                fact.Template.Id);
        }
    }
}
