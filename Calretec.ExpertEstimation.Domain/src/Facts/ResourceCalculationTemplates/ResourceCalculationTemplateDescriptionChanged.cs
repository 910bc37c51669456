/*
 * Carries the whole ResourceCalculationTemplate entity for a description change rather than the
 * new text, so a reader must take the description from the template; its setter is public.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.ResourceCalculationTemplatesAggregate;

namespace Calretec.ExpertEstimation.Domain.Facts.ResourceCalculationTemplates
{
    public class ResourceCalculationTemplateDescriptionChanged : ProjectRelatedFact
    {
        public ResourceCalculationTemplateDescriptionChanged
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
