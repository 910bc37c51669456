/*
 * Signals that a resource template calendar was calculated for a project, and carries nothing but
 * the project id.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.ResourceCalculationTemplates
{
    public class ResourceTemplateCalendarCalculated : ProjectRelatedFact
    {
        public ResourceTemplateCalendarCalculated(Guid projectId) : base(projectId)
        {
        }
    }
}
