using System;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.ActivationContext;

namespace Calretec.ExpertEstimation.Client.ViewModels.ResourceCalculationTemplateCalendars
{
    /// <summary>
    /// Opens (or brings forward) the calendar of a resource calculation template.
    /// </summary>
    public class TemplateCalendarActivationContext : IActivationContext
    {
        public TemplateCalendarActivationContext(Guid templateId)
        {
            TemplateId = templateId;
        }

        public Guid TemplateId { get; }
    }
}
