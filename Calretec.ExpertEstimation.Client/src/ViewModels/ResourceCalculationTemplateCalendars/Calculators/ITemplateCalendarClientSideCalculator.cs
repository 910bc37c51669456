/*
 * Calculates a template calendar view model on the client for a template id given through
 * SetTemplateId, with an optional completion callback and a settable message source.
 */
using System;
using Calretec.ExpertEstimation.ProjectMessageTypes;

namespace Calretec.ExpertEstimation.Client.ViewModels.ResourceCalculationTemplateCalendars.Calculators
{
    public interface ITemplateCalendarClientSideCalculator
    {
        ProjectMessageSource ProjectMessageSource { get; set; }

        void SetTemplateId(Guid templateId);

        void Calculate(TemplateCalendarViewModel calendarViewModel, Action onCompletion = null);
    }
}
