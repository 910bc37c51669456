/*
 * Carries the Guid of a template whose calendar calculation has completed, in a publicly settable
 * property.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ResourceCalculations.Calendars
{
    public class TemplateCalendarCalculationCompletedClientMessage : ClientMessageBase
    {
        public TemplateCalendarCalculationCompletedClientMessage(Guid templateId)
        {
            TemplateId = templateId;
        }

        public Guid TemplateId { get; set; }
    }
}
