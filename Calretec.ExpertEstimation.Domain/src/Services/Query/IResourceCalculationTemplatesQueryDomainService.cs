/*
 * Declares resource calculation template queries per project: all templates, one template, its
 * calendar and the calendar's calculated totals.
 */
using System;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Query
{
    public interface IResourceCalculationTemplatesQueryDomainService
    {
        IResourceCalculationTemplate[] GetAllForProject(Guid projectId);
        IResourceCalculationTemplate GetTemplate(Guid projectId, Guid templateId);
        /// <summary>
        /// Returns the same interface type as GetTemplate. Totals come from
        /// GetTemplateCalendarTotals as a separate type.
        /// </summary>
        IResourceCalculationTemplate GetTemplateCalendar(Guid projectId, Guid templateId);
        ITemplateCalendarCalculatedTotals GetTemplateCalendarTotals(Guid projectId, Guid templateId);
    }
}
