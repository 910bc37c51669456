/*
 * Carries a template Guid, set in the constructor and writable afterwards only by this class or
 * its subclasses.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ResourceCalculations.Calendars
{
    public class ClassificationsUpdatedClientMessage : ClientMessageBase
    {
        public ClassificationsUpdatedClientMessage(Guid templateId)
        {
            TemplateId = templateId;
        }

        public Guid TemplateId { get; protected set; }
    }
}
