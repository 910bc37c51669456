/*
 * Signals a template calendar change in a scope and passes the lock scope Guid to the base.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ResourceCalculations.Calendars
{
    public class TemplateCalendarChangedClientMessage : ScopedClientMessageBase
    {
        public TemplateCalendarChangedClientMessage(Guid lockScope) : base(lockScope)
        {
        }
    }
}
