/*
 * Responds to the same calendar-calculated fact by asking the unit of work to schedule a Resources
 * calculation for the fact's project.
 */
using Calretec.ExpertEstimation.Domain.Facts.ResourceCalculationTemplates;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenResourceTemplateCalendars.GetCalculated
{
    public class ScheduleCalculations : EventHandlerBase, IHandle<ResourceTemplateCalendarCalculated>
    {
        public ScheduleCalculations(IUnitOfWork unitOfWork ) : base( unitOfWork )
        {
        }

        public void Handle(ResourceTemplateCalendarCalculated fact)
        {
            // This call passes no resource ids, whereas the updated-resources handler passes the
            // ids it filtered.
            UnitOfWork.ScheduleCalculation( fact.ProjectId, ScheduledCalculationType.Resources );
        }
    }
}
