/*
 * Carries the Guid of a saved template, assigned in the constructor and protected from outside
 * writes after that.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ResourceCalculations.Calendars
{
    public class TemplateCalendarSavedClientMessage : ClientMessageBase
    {
        public TemplateCalendarSavedClientMessage(Guid templateId)
        {
            TemplateId = templateId;
        }

        public Guid TemplateId { get; protected set; }
    }
}
