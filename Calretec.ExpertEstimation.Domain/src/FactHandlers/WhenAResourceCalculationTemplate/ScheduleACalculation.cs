/*
 * Schedules a resource-template calculation for a template whose calculation sheet was updated.
 */
using Calretec.ExpertEstimation.Domain.Extensions;
using Calretec.ExpertEstimation.Domain.Facts.ResourceCalculationTemplates;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAResourceCalculationTemplate
    .ChangesCalculationSheet
{
    public class ScheduleACalculation : EventHandlerBase, IHandle<ResourceCalculationTemplateCalculationSheetUpdated>,
        IHandleFacts
    {
        public ScheduleACalculation(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }


        public void Handle(ResourceCalculationTemplateCalculationSheetUpdated fact)
        {
            // Only the updated template's id is passed with the project, the same request form
            // used when a template is renamed.
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.ResourceTemplates,
                fact.Template.Id);
        }
    }
}
