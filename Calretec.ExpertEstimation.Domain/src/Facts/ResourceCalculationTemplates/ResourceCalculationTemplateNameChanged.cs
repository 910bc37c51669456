/*
 * Carries the whole ResourceCalculationTemplate entity for a name change rather than the new name,
 * so a reader must take the name from the template; its setter is public.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.ResourceCalculationTemplatesAggregate;

namespace Calretec.ExpertEstimation.Domain.Facts.ResourceCalculationTemplates
{
    public class ResourceCalculationTemplateNameChanged : ProjectRelatedFact
    {
        public ResourceCalculationTemplateNameChanged
        (
            Guid projectId,
            ResourceCalculationTemplate template
        ) : base(projectId)
        {
            Template = template;
        }

        public ResourceCalculationTemplate Template { get; set; }
    }
}
